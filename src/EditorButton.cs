/*
 * Holds a method name and button options; all three fields are NonSerialized, so none is saved.
 */
using System;
using UnityEngine;

[Serializable]
public class EditorButton
{
    [NonSerialized]
    public string method;
    [NonSerialized]
    public bool runtimeOnly;
    [NonSerialized]
    public string customButtonName;
}
