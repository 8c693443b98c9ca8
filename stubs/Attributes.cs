// Stand-in for the Unity engine, which is not rebuilt here: only the attributes the scripts use.
// They mark assets and fields for Unity's editor, so here they carry nothing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
