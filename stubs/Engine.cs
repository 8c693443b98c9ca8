// Stand-in for the Unity engine, which is not rebuilt here: the host's side of it. The host builds
// a scene and sends the messages that Unity's frame loop sends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        #region Fields

        internal static readonly List<GameObject> Objects = new List<GameObject>();

        /// <summary>
        /// Every component of the scene's objects, in the order they were added.
        /// </summary>
        internal static IEnumerable<Component> Components
        {
            get { return Objects.SelectMany(o => o.Components); }
        }

        #endregion /Fields


        #region Functions

        /// <summary>
        /// Drops the objects of the previous scene; GameObjects created after this make the new one.
        /// </summary>
        public static void NewScene()
        {
            Objects.Clear();
        }

        /// <summary>
        /// Calls the method of that name (Start, FixedUpdate, Update), private or not, on every
        /// enabled behaviour of the scene that has one, in the order they were added.
        /// </summary>
        public static void Send(string message)
        {
            foreach (var behaviour in Components.OfType<Behaviour>().ToList())
            {
                var method = behaviour.GetType().GetMethod(message,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);

                if (behaviour.enabled && null != method)
                {
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }

        #endregion /Functions
    }
}
