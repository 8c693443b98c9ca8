/*
 * Serializable UnityEvent passing a command script index to its listeners.
 */
using System;
using UnityEngine.Events;

namespace Assets.Scripts.InputManagement.Command
{
    [Serializable]
    public class CommandEvent : UnityEvent<int> { }
}
