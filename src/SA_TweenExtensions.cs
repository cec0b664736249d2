/*
 * Tween shortcuts that add a new SA_ValuesTween component to a GameObject for each call. Moves
 * start from the current world position and scales from the current local scale. The object is
 * kept after the tween ends.
 */
using System;
using UnityEngine;

public static class SA_TweenExtensions
{
    public static void MoveTo(this GameObject go, Vector3 position, float time, SA_EaseType easeType = SA_EaseType.linear, Action OnCompleteAction = null)
    {
        SA_ValuesTween tween = go.AddComponent<SA_ValuesTween>();
        // This is false, so finishing the tween leaves the GameObject in place.
        tween.DestoryGameObjectOnComplete = false;
        tween.VectorTo(go.transform.position, position, time, easeType);
        tween.OnComplete += OnCompleteAction;
    }

    public static void ScaleTo(this GameObject go, Vector3 scale, float time, SA_EaseType easeType = SA_EaseType.linear, Action OnCompleteAction = null)
    {
        SA_ValuesTween tween = go.AddComponent<SA_ValuesTween>();
        tween.DestoryGameObjectOnComplete = false;
        tween.ScaleTo(go.transform.localScale, scale, time, easeType);
        tween.OnComplete += OnCompleteAction;
    }
}
