/*
 * A lazily created single instance for plain classes. The first read of Instance builds T through
 * its parameterless constructor and keeps it for later reads.
 */
using System;

namespace JALMENIA.Pattern
{
    public abstract class NonMonoSingleton<T> where T : NonMonoSingleton<T>, new()
    {
        private static T _Instance;

        static NonMonoSingleton()
        {
        }

        protected NonMonoSingleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = Activator.CreateInstance<T>();
                }
                return _Instance;
            }
        }
    }
}
