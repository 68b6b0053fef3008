/*
 * How a stat is shown: its type, its context info, whether lower or higher is better, value or
 * percentage display, whether it always displays, and whether its pips are hidden.
 */
using Client.Player.Interactions;
using Code.Utilities.Attributes;
using UnityEngine;

[System.Serializable]
public class StatStructure
{
    [StatTypeField]
    public int ModType;
    public ContextInfo ContextInfo;

    [BoolToggleButtons("Lower is Better", "Higher is Better")]
    public bool InverseBuffValue;
    public enum EStatDisplayType : byte
    {
        Value = 0,
        Percentage
    }
    public EStatDisplayType DisplayType;
    public bool AlwaysDisplay;
    public bool HidePips;
}
