// Stand-in for the Unity engine, which is not rebuilt here: only the members the scripts call.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the scene holds.
    /// </summary>
    public class Object
    {
        #region Fields

        public string name { get; set; }

        #endregion /Fields


        #region Functions

        /// <summary>
        /// Lets scripts write <c>if (Movement &amp;&amp; Movement.IsEnabled)</c>: true when assigned.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null);
        }

        /// <summary>
        /// The first component of type T on the objects of the current scene, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components.OfType<T>().FirstOrDefault();
        }

        #endregion /Functions
    }

    /// <summary>
    /// A shared asset, created outside any scene.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }
}
