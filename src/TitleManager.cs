/*
 * Title screen that copies its input fields and toggle into GameManager's static settings and
 * loads the next scene when started. It quits when Escape is held for more than 0.7 seconds.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    public TMP_InputField displayTimeField;
    public TMP_InputField changeTimeField;
    public Toggle toggle;
    public SceneObject sceneObject;
    public float finishCount;
    void Start()
    {
        
    }

    void Update()
    {
        //¢ç¨×ì{©Àxcasing(escapeÆÈ)ÆALlÜ
        if (Input.GetKey(KeyCode.Escape))
        {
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

    public void OnChangeValues()
    {
        // An empty field falls back to 3 seconds for both settings, even though changeTime starts
        // at 1 in GameManager.
        if (displayTimeField.text == "")
        {
            GameManager.displayTime = 3;
        }
        else
        {
            // float.Parse throws on text that is not a number, which leaves the later settings
            // unchanged.
            GameManager.displayTime = float.Parse(displayTimeField.text);
        }

        if (changeTimeField.text == "")
        {
            GameManager.changeTime = 3;
        }
        else
        {
            GameManager.changeTime = float.Parse(changeTimeField.text);
        }
        GameManager.isDisplayFolderName = toggle.isOn;
    }

    public void OnStartPushed()
    {
        SceneManager.LoadScene(sceneObject);
    }
}
