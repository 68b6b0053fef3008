using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The modules fitted to a spaceship, each with the action that uses it.
/// </summary>
public class SpaceshipModuleController : MonoBehaviour
{
    public readonly List<ModuleAction> ModuleActions = new List<ModuleAction>();

    /// <summary>
    /// Fits a module once; its action is added at the end.
    /// </summary>
    public ModuleAction AddModule(SpaceshipModule module)
    {
        ModuleAction existing = ModuleActions.Find(action => action.Module == module);
        if (existing != null)
            return existing;

        var moduleAction = new ModuleAction { Module = module };
        ModuleActions.Add(moduleAction);
        return moduleAction;
    }

    public void RemoveModule(SpaceshipModule module)
    {
        ModuleActions.RemoveAll(action => action.Module == module);
    }
}

/// <summary>
/// A fitted module and the action slot it is used from.
/// </summary>
public class ModuleAction
{
    public SpaceshipModule Module;
}
