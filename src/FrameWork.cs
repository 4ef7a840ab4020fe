/*
 * On wake, fits the orthographic camera to the screen's aspect ratio and opens the Result and Main
 * UIs. It saves config data whenever focus changes.
 */
using UnityEngine;

public class FrameWork : MonoBehaviour
{

    void Awake()
    {
        ScreenWith();
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
    }

    void ScreenWith()
    {
        
        
        float x = (float)Screen.height / Screen.width;

        float newWidth = 1280f/x;

        // This reduces to 3.6 × height/width, which keeps the visible half-width at 3.6 world
        // units. For example, 1280×720 gives 6.4 and 2340×1080 gives about 7.8.
        float newSize = 6.4f / newWidth * 720f;

        Camera.main.orthographicSize = newSize;
    }

    /// <summary>
    /// Unity calls this both on gaining and on losing focus.
    /// </summary>
    void OnApplicationFocus()
    { 
        Sington<ConfigManager>.Instance.GameSaveData();
    }
}
