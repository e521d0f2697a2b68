/*
 * Holds static slideshow settings that TitleManager writes and DisplayManager reads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static float displayTime = 3;
    public static float changeTime = 1;
    public static bool isDisplayFolderName = true;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
