using System;
using UnityEngine;

/// <summary>
/// A player colour a cosmetic can be painted in.
/// </summary>
[Serializable]
public class PlayerColorKey
{
    public GUIDUnion guid;
    public Color color = Color.white;
}
