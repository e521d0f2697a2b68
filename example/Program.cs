// Plays the Unity editor's part: builds the Title and Display scenes as the editor holds them, and
// runs the stand-in engine on them as a player would, pressing the title screen's controls from the command line.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static TitleManager Title() => new TitleManager
    {
        displayTimeField = new TMP_InputField(),
        changeTimeField = new TMP_InputField(),
        toggle = new Toggle(),
        sceneObject = "Display",
    };

    public static DisplayManager Display() => new DisplayManager
    {
        targetTexture = new Texture2D(2, 2),
        text = new TextMeshProUGUI(),
        rawImage = new RawImage(),
        image = new Image(),
    };

    /// <summary>
    /// Arguments: display seconds, fade seconds, on|off for folder names, and the second from which Escape is held.
    /// </summary>
    public static void Main(string[] args)
    {
        Engine.scenes["Display"] = () => Display();
        var title = Title();
        title.displayTimeField.text = args[0];
        title.changeTimeField.text = args[1];
        title.toggle.isOn = args[2] == "on";
        title.OnChangeValues();
        title.OnStartPushed();
        while (!Engine.quit)
        {
            if (Engine.time >= decimal.Parse(args[3]))
                Engine.keys.Add(KeyCode.Escape);
            Engine.Frame();
        }
    }
}
