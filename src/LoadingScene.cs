using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A scene's loading curtain. The newest one is the instance, so a caller can tell when the next
/// scene's curtain has come. ClosePopUp closes the curtain over the screen, then calls back once.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    public static LoadingScene instance;

    [SerializeField]
    private float closeTime;

    private void Awake()
    {
        instance = this;
    }

    public void ClosePopUp(Action callback)
    {
        GetComponent<Animator>().Play("Close");
        StartCoroutine(WaitClosed(callback));
    }

    private IEnumerator WaitClosed(Action callback)
    {
        yield return new WaitForSeconds(closeTime);
        if (callback != null)
        {
            callback();
        }
    }
}
