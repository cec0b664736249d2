/*
 * Opens the store page for rating: Google Play using the bundle identifier on Android, the App
 * Store using AppleId on iPhone, and nothing on other platforms.
 */
using UnityEngine;

public class RateButton : MonoBehaviour
{
    public string AppleId = "YOUR_APPLE_APP_ID";

    public void OnClicked()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/app/id" + AppleId);
        }
    }
}
