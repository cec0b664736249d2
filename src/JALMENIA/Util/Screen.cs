/*
 * Takes a screenshot by creating a one-off ScreenshotMaker and handing its texture to the caller's
 * callback.
 */
using System;
using UnityEngine;

namespace JALMENIA.Util
{
    public static class Screen
    {
        //------------------------------------
        // Public Methods 
        //------------------------------------

        public static void TakeScreenshot(Action<Texture2D> callback)
        {
            Models.ScreenshotMaker maker = Models.ScreenshotMaker.Create();
            maker.OnScreenshotReady += callback;
            maker.GetScreenshot();
        }
    }
}
