/*
 * Base class for lazily created singletons: the first GetInstance call builds T by reflection
 * through its parameterless non-public constructor, and every later call returns that same stored
 * object.
 */
namespace GameProject
{
    using System;
    using System.Reflection;

    public abstract class FrameSingleton<T> where T : FrameSingleton<T>
    {
        protected static T _Instance; 

        public static T GetInstance()
        {
            if (_Instance == null)
            {
                // Only non-public instance constructors are searched, so a T whose only
                // parameterless constructor is public makes this throw.
                ConstructorInfo info = Array.Find(typeof(T).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance), c => c.GetParameters().Length == 0);
                if (info == null)
                {
                    throw new Exception("Non-public ctor() not found!");
                }
                _Instance = info.Invoke(null) as T;
            }

            return _Instance;
        }

        protected FrameSingleton()
        {
        }
    }
}
