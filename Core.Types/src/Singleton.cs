/*
 * One lazily created instance of T per application, used both as Singleton<X>.Instance and as a
 * base class. The instance is made through T's parameterless constructor, public or not, so
 * targets can keep their constructors private.
 */
using System;

namespace Core.Types
{
    public class Singleton<T> where T : class
    {
        private static volatile T instance;

        protected static readonly object syncRoot = new object();

        protected Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = (T)Activator.CreateInstance(typeof(T), true);
                        }
                    }
                }

                return instance;
            }
        }
    }
}
