/*
 * An asset listing StatMod entries, made from the ScriptableObjects menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/ModsConfig")]
public class ModsConfig : SelfReferencingScriptableObject
{
    public List<StatMod> Mods;
}
