/*
 * Raises the static callPopup event with "PlayTest", and does nothing when no handler such as
 * PopUpCustomMap is subscribed.
 */
using UnityEngine;

public class StateClickPlayTest : MonoBehaviour
{
    public static event OnClickCallPopup callPopup;

    [SerializeField]
    private PopUpCustomMap popup;
    public void OnClickPlayTest()
    {
        if (callPopup != null)
        {
            callPopup("PlayTest");
        }
    }
}
