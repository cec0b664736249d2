using UnityEngine;

public class MenuManagerFooter : MonoBehaviour
{
    /// <summary>
    /// Toggles a panel through its Animator: a shown one plays "Hide" and stays active, any other is shown.
    /// </summary>
    public void OnClickButton(Animator anim)
    {
        if (anim.gameObject.activeSelf && anim.GetCurrentAnimatorStateInfo(0).IsName("Show"))
        {
            ManagerAnimation.HidePopup(anim, null, () => { });
        }
        else
        {
            ManagerAnimation.ShowPopup(anim);
        }
    }
}
