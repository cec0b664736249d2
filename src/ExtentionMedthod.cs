/*
 * Extension helpers for formatting a seconds count as a clock string and for animating a number
 * counting up in a text mesh.
 */
using System;
using System.Globalization;
using UniRx;
using DarkTonic.MasterAudio;
using UnityEngine;

public static class ExtentionMedthod
{
    public static string FloatToTimeToString(this int value)
    {
        // The TimeSpan string parses as hours, minutes and seconds, and only minutes and seconds
        // are kept, so 125 gives "00:02:05" and then "02:05".
        return DateTime.ParseExact(TimeSpan.FromSeconds(value).ToString(), "HH:mm:ss", CultureInfo.InvariantCulture)
            .ToString("mm:ss");
    }

    public static void EffectString(this tk2dTextMesh textMesh, float endValue, float duration, float delay = 0,
        Action callback = null)
    {
        textMesh.text = string.Empty;
        float count = 0;
        var isContinue = true;
        // Both streams check this shared flag, so clearing it stops the counting ticks on their
        // next emission.
        Func<long, bool> takeCondition = x => isContinue;
        Observable.Timer(TimeSpan.FromSeconds(delay))
            .TakeWhile(takeCondition)
            .Subscribe(l =>
            {
                Observable.Interval(TimeSpan.FromMilliseconds(100))
                .TakeWhile(takeCondition)
                .Subscribe(_ =>
                {
                    MasterAudio.PlaySound("score");
                    // Each 100 ms tick adds endValue/duration, so 50 over 10 adds 5 per tick and
                    // finishes after 10 ticks, about one second.
                    count += endValue / duration;
                    textMesh.text = count.ToString("0");
                    if (count >= endValue)
                    {
                        // The last step can overshoot, so the exact end value replaces the rounded
                        // count.
                        textMesh.text = endValue.ToString();
                        if (callback != null)
                        {
                            callback();
                        }
                        isContinue = false;
                    }
                }
                );
            });
    }
}
