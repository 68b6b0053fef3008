using UnityEngine;

/// <summary>
/// Base of every data table asset: a scriptable object holding one kind of game data, loaded once
/// by its type's name.
/// </summary>
public abstract class DataTable : ScriptableObject
{
}
