/*
 * Asset holding one GameScript, so several components can share the running script.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "GameScripts/GameScript")]
public class GameScriptVariable : ScriptableObject
{
    public GameScript Value;
}
