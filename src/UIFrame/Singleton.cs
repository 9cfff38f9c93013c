/*
 * Holds one instance per type. Instance stays null until Create runs, and Create builds through a
 * non-public constructor, replacing any earlier instance, while Destroy clears it.
 */
using System;

namespace UIFrame
{
    public static class Singleton<T> where T : class
    {

        private static T _instance = default(T);

        public static void Create()
        {
            _instance = (T)Activator.CreateInstance(typeof(T), true);
        }

        public static T Instance
        {
            get { 
                return _instance;
            }
        }

        public static void Destroy()
        {
            _instance = default(T);
        }
    }
}
