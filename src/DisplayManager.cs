/*
 * Runs a looping slideshow of the image files in each subfolder of an Images folder next to the
 * application's data folder. Each picture is scaled to fit 1920 by 1080, and a black overlay fades
 * out and back in around it. Update starts the coroutine whenever none is running, and the
 * coroutine clears isCoroutine after walking every folder, so the show restarts from the first
 * folder. Timing and the folder-name caption come from GameManager's static settings, which
 * TitleManager writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DisplayManager : MonoBehaviour
{
    public Texture2D targetTexture;
    string path;
    /// <summary>
    /// True while the slideshow coroutine is running, which keeps Update from starting a second
    /// one.
    /// </summary>
    bool isCoroutine;
    List<byte[]> imageBytes = new List<byte[]>();
    public TextMeshProUGUI text;
    public RawImage rawImage;
    public Image image;
    public float finishCount;
    void Start()
    {
        path = Application.dataPath;
        path = path.Replace("\\", "/");
        // Cuts off the data folder itself, so "/Game/App_Data" becomes "/Game/" and Images is
        // looked for beside it.
        path = path.Substring(0, path.LastIndexOf("/") + 1);
        path += "Images/";
        Debug.Log(path);

        if(GameManager.isDisplayFolderName == false)
        {
            text.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        // If no folder holds an image file, the coroutine finishes in the same frame, so the
        // folders are listed again on every frame.
        if(!isCoroutine)
        {
            isCoroutine = true;
            StartCoroutine(Coroutine());
        }
        //¢ç¨×ì{©Àxcasing(escapeÆÈ)ÆALlÜ
        if (Input.GetKey(KeyCode.Escape))
        {
            // Escape must be held for more than 0.7 seconds in a row to quit, and any frame
            // without it resets the count.
            finishCount += Time.deltaTime;
            //«»¸
            if (finishCount > 0.7f)
            {
                Application.Quit();
            }
        }
        else
        {
            finishCount = 0;
        }        
    }

    IEnumerator Coroutine()
    {
        string[] folders = System.IO.Directory.GetDirectories(path, "*");
        image.color = new Color(0, 0, 0, 0);
        for (int i = 0; i < folders.Length; i++)
        {
            // Every matching file of the folder is read into memory before its first picture is
            // shown.
            imageBytes = new List<byte[]>();
            bool hasImage = false;
            string[] files = System.IO.Directory.GetFiles(folders[i], "*");
            for (int j = 0;j < files.Length; j++)
            {
                files[j] = files[j].Replace("\\", "/");
                Debug.Log(files[j]);

                //¼æðàoÅÜ
                string extension = System.IO.Path.GetExtension(files[j]);
                // The extension is compared case-sensitively, so only these exact spellings are
                // read.
                if (extension == ".jpeg"|| extension == ".JPEG"|| extension == ".jpg" || extension == ".JPG" ||
                    extension == ".png"||extension == ".PNG" || extension == ".bmp" || extension == ".BMP" ||
                    extension == ".gif" || extension == ".GIF")
                {
                    imageBytes.Add(System.IO.File.ReadAllBytes(files[j]));
                    hasImage = true;
                }
            }

            
            if (hasImage)
            {
                text.text = System.IO.Path.GetFileNameWithoutExtension(folders[i]);
                for (int j = 0;j < imageBytes.Count; j++)
                {
                    //¼æ(æ)
                    if (!targetTexture.LoadImage(imageBytes[j]))
                    {
                        // A file whose bytes the texture cannot decode is skipped with no fade or
                        // wait.
                        continue;
                    }
                    // Fits the picture inside 1920 by 1080 and keeps its shape: a 4000 by 2000
                    // image has rate 2, which is above about 1.78, so scale is 0.48 and it is
                    // sized 1920 by 960.
                    float rate = 1.0f * targetTexture.width / targetTexture.height;
                    float rateWidthHeight = 1920.0f/1080;
                    float scale = 1;
                    //¼æÌähppdeùìâ©dðßé
                    if (rate > rateWidthHeight)//«àßÉèÁH
                    {
                        scale = 1920.0f / targetTexture.width;
                    }
                    else
                    {
                        scale = 1080.0f / targetTexture.height;
                    }
                
                    //¼æÌç¨×¹É·é
                    rawImage.rectTransform.sizeDelta = new Vector2(targetTexture.width * scale, targetTexture.height * scale);
                
                    float time = 1;
                    //ãé«x[ãthÉðÌµÄ
                    yield return null;
                    //¼æÌç¨×Ì«=ÉßÁÄÂ«
                    while (time > 0)
                    {
                        // The overlay goes from opaque to clear in changeTime / 2 seconds, for
                        // example 0.5 seconds for the default of 1.
                        time -= Time.deltaTime * (2 / GameManager.changeTime);
                        image.color = new Color(0, 0, 0, time);
                        yield return null;
                    }
                    //¼æ(w)Ì\¦ÔÌ
                    yield return new WaitForSeconds(GameManager.displayTime);
                    //¼æÌç¨×Ì«ªá­Ä¾©·±¦é
                    time = 0;
                    // Darkens back to opaque at the same speed, so the next picture is loaded
                    // behind a black overlay.
                    while (time < 1)
                    {
                        time += Time.deltaTime * (2 / GameManager.changeTime);
                        image.color = new Color(0, 0, 0, time);
                        yield return null;
                    }
                }
            }
        }
        // Lets Update start the slideshow again from the first folder.
        isCoroutine = false;
    }
}
