/*
 * Small static helpers for delayed calls and forgiving enum parsing.
 */
using System;
using UnityEngine;

namespace JALMENIA.Util
{
    public static class General
    {
        //---------------------------------------
        // Public Methods 
        //---------------------------------------
        public static void Invoke(float time, Action callback)
        {
            // Every call makes its own Invoker GameObject, so many delays can run at once.
            Models.Invoker.Create().StartInvoke(callback, time);
        }

        public static T ParseEnum<T>(string value)
        {
            try
            {
                // The match ignores case.
                return (T)Enum.Parse(typeof(T), value, true);
            }
            catch (Exception ex)
            {
                Debug.LogWarning("Enum Parsing failed: " + ex.Message);
                // On a bad string the warning is logged and the enum's zero value is returned.
                return default(T);
            }
        }
    }
}
