/*
 * Lazily creates one shared instance per type T with Activator. Double-checked locking means
 * concurrent first reads build it only once. The true argument lets a nonpublic parameterless
 * constructor be used, and the instance is never replaced afterwards.
 */
using System;

namespace ZendaRa
{
    public static class Singleton<T> where T : class
    {
        private static T instance;
        private static readonly object syslock = new object();
        public static T Instance
        {
            get
            {
                if (Singleton<T>.instance == null)
                {
                    lock(Singleton<T>.syslock)
                    {
                        if (Singleton<T>.instance == null)
                        {
                            Singleton<T>.instance =(T)Activator.CreateInstance(typeof(T),true);
                            return Singleton<T>.instance;
                        }
                        return Singleton<T>.instance;
                    }
                }
                return Singleton<T>.instance;

            }
        }
    }
}
