/*
 * Supplies one lazily created instance of T per application domain through the static Instance
 * property. The first read of Instance runs the static constructor of the nested SingletonFactory.
 * That constructor builds T by reflection through its non-public parameterless constructor and
 * stores it in a readonly static field, and every later read returns that same object. The CLR
 * runs a static constructor once and synchronises it, so concurrent first reads still see a single
 * instance.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace DalteTor.Net.Patterns
{
    /// <summary>
    /// Any class deriving from this class must provide a private constructor 
    /// explicitly, otherwise the finel class behind a singleton may break
    /// the SingletonBase class constraints when a public constructor is not 
    /// provided.
    /// Inheriting from this base class will cause the type argument T to provide 
    /// a static property called Instance which will be the instance of the created class.
    /// It is essential that the constructor of the class T will be null-arg and private for the Singleton pattern to work.
    /// The singleton instance is created when the static constructor of the nested SingletonFactory class is called.
    /// Its initialization is completely lazy, because of two reasons: the class static constructor is called only in Instance
    /// and even if this wasn't enough, the CLR makes sure that the static constructor is called only when Instance is being
    /// accessed for the first time.
    /// </summary>
    /// <typeparam name="T">The type to be used as a singleton</typeparam>
    public abstract class SingletonBase<T> where T : class
    {
        #region Constructors

        protected SingletonBase()
        {
        }

        #endregion Constructors

        #region Properties

        public static T Instance
        {
            // The nested class is touched only here, so T is not built when SingletonBase<T> is
            // first used, only on the first read of Instance.
            get { return SingletonFactory.Instance; }
        }

        #endregion Properties
    
        #region Nested Classes
        
        private class SingletonFactory
        {
            #region Type Constructor

            static SingletonFactory()
            {
                // var runs on each application domain, therefore each application domain will have its own Instance variable
                Instance = GetInstance();
            }

            #endregion Type Constructor

            #region Type Methods

            /// <summary>
            /// Create an instance of the class T.
            /// </summary>
            /// <returns>an instance of the class T.</returns>
            private static T GetInstance()
            {
                Type type = typeof(T);

                T instance = default(T);

                try
                {
                    // The binding flags NonPublic, Instance and CreateInstance make reflection
                    // look only for a non-public instance constructor with no arguments. A type
                    // that offers only a public constructor therefore fails here with
                    // MissingMethodException.
                    instance = (T)type.InvokeMember(type.Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance, null, null, null, CultureInfo.InvariantCulture);
                }
                catch (MissingMethodException exception)
                {
                    // Because this runs inside a static constructor, the CLR wraps this
                    // TypeLoadException in a TypeInitializationException on the first read of
                    // Instance. Every later read rethrows it instead of trying again.
                    throw new TypeLoadException(
                        string.Format(CultureInfo.CurrentCulture, 
                            "The type '{0}' must have a private constructor to be used in the Singleton pattern.", type.FullName), 
                            exception);
                }

                return instance;
            }

            #endregion Type Methods

#pragma warning disable 169
            
            #region Private Fields

            internal readonly static T Instance;

            #endregion Private Fields

#pragma warning restore 169

            #region Constructors
            /// <summary>
            /// Private, so the factory is never instantiated and is used only for its static state.
            /// </summary>
            private SingletonFactory()
            {
            }
            #endregion Constructors
        }

        #endregion
    }
}
