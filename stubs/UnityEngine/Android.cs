// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable).
// There is no Java VM in this stand-in, so every use throws, as it does off Android.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new InvalidOperationException("No Java VM: cannot create " + className);
        }

        public void Call(string methodName, params object[] args) { }

        public void CallStatic(string methodName, params object[] args) { }

        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
