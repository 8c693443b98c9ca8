// Stand-in for the Unity engine, which is not rebuilt here: only the members the scripts call. The
// host does the device's part: it sets the axes and buttons before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<string> _buttonsHeld = new HashSet<string>();

        public static float GetAxisRaw(string axisName)
        {
            _axes.TryGetValue(axisName, out var value);
            return value;
        }

        public static bool GetButton(string buttonName)
        {
            return _buttonsHeld.Contains(buttonName);
        }

        public static void SetAxisRaw(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool isHeld)
        {
            if (isHeld)
            {
                _buttonsHeld.Add(buttonName);
            }
            else
            {
                _buttonsHeld.Remove(buttonName);
            }
        }
    }
}
