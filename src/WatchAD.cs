using UnityEngine;

public class WatchAD : MonoBehaviour
{
    public static WatchAD instance;
	// Start is called before the first frame update
	void Start()
    {
        // Set in Start, not Awake, so instance stays null until this object's first frame.
        instance = this;
        DontDestroyOnLoad(gameObject);

	}

    public void ShowAD()
    {
        // The Java references are released when the call is done.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // This name must match the Android activity's static method exactly, spelling included.
            jo.CallStatic("WacthAD");
        }
        Debug.LogError("调广告");
    }
}
