/*
 * Starts loading the "Game" scene asynchronously, enables multitouch, then initialises the config
 * and the saved game data in that order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enter : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadSceneAsync("Game");
        Input.multiTouchEnabled = true;
        // Must run before InitGameData, which writes into ConfigManager.
        Sington<ConfigManager>.Instance.Initialize(new ConfigResourcesParser());
        GameDate.Instance.InitGameData();
    }


}
