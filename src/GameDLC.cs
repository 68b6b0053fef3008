/*
 * ScriptableObject describing a DLC by numeric id and store URL. IsOwned returns false in every
 * case.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "GameDLC", menuName = "ScriptableObjects/DLC")]
public class GameDLC : SelfReferencingScriptableObject
{
    [FormerlySerializedAs("ID")]
    public int SteamID;
    [FormerlySerializedAs("DLCUrl")]
    public string SteamDLCUrl;

    public bool IsOwned() {
        return false;
    }
}
