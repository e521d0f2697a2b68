/*
 * Each case starts from a freshly loaded Title scene. The scene factories registered in the
 * constructor store the managers they build in fields, so a later load of Display also fills
 * display. Frames holds or releases Escape before stepping the engine. Statics such as
 * Engine.quit, keys and time carry over between cases.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One class, as the scripts share statics. Images/ beside the test's data folder holds Cats (a.png 400×200,
/// b.PNG 300×600, c.Jpg, e.bmp that the engine can't read, notes.txt), Dogs (d.png 1920×1080) and Empty (notes.txt).
/// </summary>
public class Tests
{
    TitleManager title;
    DisplayManager display;

    public Tests()
    {
        // Points the data folder at the test's output directory, so the Images folder beside it is
        // found.
        Application.dataPath = AppContext.BaseDirectory + "Program_Data";
        Engine.scenes["Title"] = () => title = Program.Title();
        Engine.scenes["Display"] = () => display = Program.Display();
        Engine.quit = false;
        SceneManager.LoadScene("Title");
    }

    static void Frames(int count, bool escape)
    {
        if (escape)
            Engine.keys.Add(KeyCode.Escape);
        else
            Engine.keys.Remove(KeyCode.Escape);
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    [Fact]
    public void TitleSettingsLandInGameManager()
    {
        title.displayTimeField.text = "2.5";
        title.toggle.isOn = false;
        title.OnChangeValues();
        Assert.Equal((2.5f, 3f, false), (GameManager.displayTime, GameManager.changeTime, GameManager.isDisplayFolderName));
        title.displayTimeField.text = "abc";
        Assert.Throws<FormatException>(title.OnChangeValues);
    }

    [Fact]
    public void StartLoadsTheDisplaySceneAndHidesTheCaptionWhenToggledOff()
    {
        title.toggle.isOn = false;
        title.OnChangeValues();
        title.OnStartPushed();
        Assert.True(display.text.gameObject.activeSelf);
        Frames(1, false);
        Assert.False(display.text.gameObject.activeSelf);
    }

    [Fact]
    public void HoldingEscapePastSevenTenthsQuitsEitherScreen()
    {
        foreach (var scene in new[] { "Title", "Display" })
        {
            SceneManager.LoadScene(scene);
            Engine.quit = false;
            // At 0.1 s a frame, five held frames make half a second. The test expects the one
            // released frame to restart the count, since ten held frames would pass 0.7 s. Three
            // more held frames then make 0.8 s.
            Frames(5, true);
            Frames(1, false);
            Frames(5, true);
            Assert.False(Engine.quit);
            Frames(3, true);
            Assert.True(Engine.quit);
        }
    }

    [Fact]
    public void SlideshowFitsEachFolderPictureFadesThroughBlackAndStartsOver()
    {
        title.displayTimeField.text = "2";
        title.changeTimeField.text = "1";
        title.OnChangeValues();
        var output = new StringWriter();
        Console.SetOut(output);
        title.OnStartPushed();
        Frames(120, false);
        // An output line reads like 1.2s "Cats" picture 1920x960 overlay 0.80, so fields 1, 3 and
        // 5 are the caption, the size and the alpha.
        var shown = output.ToString().Split('\n').Where(l => l.Contains("overlay"))
            .Select(l => l.Split(' ')).Select(l => (time: decimal.Parse(l[0].TrimEnd('s')), screen: $"{l[1]} {l[3]}", overlay: l[5])).ToList();

        // a.png 400×200 at 2:1 fills 1920 wide and gives 960 high, while b.PNG 300×600 fills 1080
        // high and gives 540 wide.
        Assert.Equal(new[] { "\"Cats\" 1920x960", "\"Cats\" 540x1080", "\"Dogs\" 1920x1080" }, shown.Select(s => s.screen).Distinct().OrderBy(s => s));
        var changes = shown.Where((s, i) => i == 0 || s.screen != shown[i - 1].screen).ToList();
        Assert.All(changes.GetRange(1, 2), s => Assert.Equal("1.00", s.overlay));
        Assert.Equal(changes[0].screen, changes[3].screen);
        var fadeIn = shown.SkipWhile(s => s.overlay != "0.80").First();
        // Fading in from 0.80 to 0.00 takes four frames of 0.1 s.
        Assert.Equal(fadeIn.time + 0.4m, shown.First(s => s.time > fadeIn.time && s.overlay == "0.00").time);
    }
}
