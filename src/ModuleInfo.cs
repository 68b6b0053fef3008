/*
 * Serializable pair of a module's name and its interaction context information.
 */
using System;

[Serializable]
public struct ModuleInfo {
    public string moduleName;
    public Client.Player.Interactions.ContextInfo contextInfo;
}
