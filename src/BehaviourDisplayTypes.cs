/*
 * Serializable group of three independent on/off flags, each set in the inspector.
 */
using System;

[Serializable]
public class BehaviourDisplayTypes
{
    public bool TopRightDisplay;
    public bool EmphasizedDisplay;
    public bool ThreatPanelDisplay;
}
