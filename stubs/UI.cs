// Stand-in for the Unity engine, which is not rebuilt here: only the members the scripts call.
namespace UnityEngine.UI
{
    /// <summary>
    /// A text shown on screen; the host reads what it shows.
    /// </summary>
    public class Text : Component
    {
        public string text { get; set; }

        public Color color { get; set; }
    }
}

namespace UnityEngine.Events
{
    using System.Collections.Generic;

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
