using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows and hides the menu panels through their Animator's "Show" and "Hide" states. A hidden
/// panel is deactivated once its animation has run, unless it was shown again meanwhile.
/// </summary>
public class ManagerAnimation
{
    public static void ShowPopup(Animator first, Animator second = null)
    {
        Show(first);
        Show(second);
    }

    public static void HidePopup(Animator first, Animator second, Action onHide)
    {
        Hide(first);
        Hide(second);
        onHide();
    }

    public static IEnumerator DeactiveObj(Animator first, Animator second)
    {
        yield return null;
        Deactive(first);
        Deactive(second);
    }

    private static void Show(Animator anim)
    {
        if (anim != null)
        {
            anim.gameObject.SetActive(true);
            anim.Play("Show");
        }
    }

    private static void Hide(Animator anim)
    {
        if (anim != null)
        {
            anim.Play("Hide");
        }
    }

    private static void Deactive(Animator anim)
    {
        if (anim != null && anim.GetCurrentAnimatorStateInfo(0).IsName("Hide"))
        {
            anim.gameObject.SetActive(false);
        }
    }
}
