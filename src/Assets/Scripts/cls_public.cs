using UnityEngine;

public class cls_public : MonoBehaviour {	

    public static void ExitGame()
    {
        #if (UNITY_ANDROID) && (!UNITY_EDITOR)
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("showDialogGame");
        #endif
    }

    public static void ShowAdmodFull()
    {
    }

    public static string getEmail()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        return currentActivity.Call<string>("getEmail");
    }

    public static string getName()
    {
        string _name = string.Empty;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        _name = currentActivity.Call<string>("getName");
        PlayerPrefs.SetString("_pf_email", _name);
        return _name;
    }
}
