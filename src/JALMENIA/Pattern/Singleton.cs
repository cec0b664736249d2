using System;
using UnityEngine;

namespace JALMENIA.Pattern
{
    /// <summary>
    /// A MonoBehaviour singleton that reuses a scene instance if one exists, or else creates one.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T: MonoBehaviour
    {
        private static T _instance;

        private static bool applicationIsQuitting = false;

        [Obsolete("instance is deprectaed, plase use Instance instaed")]
        public static T instance
        {
            get
            {
                return Instance;
            }
        }

        /// <summary>
        /// Access singleton instance through this propriety.
        /// </summary>
        public static T Instance
        {
            get
            {
                // After the app quits, this returns null for the rest of the run, so callers must
                // check for null.
                if (applicationIsQuitting)
                {
                    return null;
                }

                // Unity's overloaded == also treats a destroyed component as null, so it is looked
                // up again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(T)) as T;

                    if (_instance == null)
                    {
                        // No instance in the scene, so a new GameObject named after the type is
                        // created.
                        _instance = new GameObject().AddComponent<T>();
                        _instance.gameObject.name = _instance.GetType().Name;
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Unlike Instance, this never finds or creates an instance.
        /// </summary>
        public static bool HasInstance
        {
            get
            {
                return !IsDestroyed;
            }
        }

        public static bool IsDestroyed
        {
            get
            {
                if (_instance == null)
                {
                    return true;
                }
                return false;
            }
        }

        protected virtual void OnDestroy()
        {
            // A destroyed instance is found or created again on the next use of Instance.
            _instance = null;
        }

        protected virtual void OnApplicationQuit()
        {
            _instance = null;
            applicationIsQuitting = true;
        }
    }
}
