/*
 * Holds the GCM sender, user and app identifiers in a ScriptableObject asset. The static Instance
 * loads the asset named ANSettingsAssetName from Resources the first time it is read, then caches
 * it.
 */
using UnityEngine;

public class AndroidGCMSettings : ScriptableObject 
{
    public const string ANSettingsAssetName = "AndroidGCMSettings";
    public const string ANSettingsPath = "GfGCM/Resources";
    public const string ANSettingsAssetExtension = ".asset";
    
    public string senderID = "YOUR_GCM_SENDER_ID";
    public string userID = "player01";
    public string appID = "YOUR_APP_ID";
    private static AndroidGCMSettings instance = null;
    
    public static AndroidGCMSettings Instance
    {
        get
        {
            if(instance == null)
            {
                instance = Resources.Load(ANSettingsAssetName) as AndroidGCMSettings;
                if (AndroidGCMSettings.instance == null)
                {
                    // When Resources has no such asset, a new instance with the field defaults is
                    // created and cached, so later reads do not try the load again.
                    instance = ScriptableObject.CreateInstance<AndroidGCMSettings>();
                }
            }
           
            return instance;
        }
    }
}
