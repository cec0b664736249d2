/*
 * Starts GCM on Android by calling the static "run" method of a Java class with the sender, user
 * and app ids. The parameterless overload takes these ids from AndroidGCMSettings. The call is
 * posted to the Android UI thread through Unity's current activity. On any other platform,
 * CallStatic returns before doing anything.
 */
using UnityEngine;

public class GfGCMManager
{
    private const string CLASS_NAME = "com.sdktools.gcm.GCMIntentService";



    public static void InitGCM()
    {
        InitGCM(AndroidGCMSettings.Instance.senderID, AndroidGCMSettings.Instance.userID, AndroidGCMSettings.Instance.appID);
    }

    public static void InitGCM(string senderID, string userID, string appID)
    {
        CallActivityFunction("run", new object[] { senderID, userID, appID });
    }
    private static void CallActivityFunction(string methodName, params object[] args)
    {
        CallStatic(CLASS_NAME, methodName, args);
    }
    private static void CallStatic(string className, string methodName, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        Debug.Log("[GF] Using proxy for class: " + className + " method:" + methodName);


        try
        {
            // An exception while creating the bridge or looking up the activity is caught below
            // and logged as a warning.
            AndroidJavaObject bridge = new AndroidJavaObject(className);
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>{
                // This runs later on the UI thread, so an exception thrown here is outside the try
                // block.
                bridge.CallStatic(methodName, args);
            }));
                
        }

        catch (System.Exception exp)
        {
            Debug.LogWarning(exp.Message);
        }

    }
}
