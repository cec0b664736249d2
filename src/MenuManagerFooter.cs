using UnityEngine;

public class MenuManagerFooter : MonoBehaviour
{
    /// <summary>
    /// Toggles a panel: a shown one hides and is deactivated once hidden, any other is shown.
    /// </summary>
    public void OnClickButton(Animator anim)
    {
        if (anim.gameObject.activeSelf && anim.GetCurrentAnimatorStateInfo(0).IsName("Show"))
        {
            ManagerAnimation.HidePopup(anim, null, () => StartCoroutine(ManagerAnimation.DeactiveObj(anim, null)));
        }
        else
        {
            ManagerAnimation.ShowPopup(anim);
        }
    }
}
