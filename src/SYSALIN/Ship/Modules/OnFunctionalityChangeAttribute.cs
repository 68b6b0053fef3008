using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Marks a method of a module's listener to be called whenever the module's functionality
    /// changes. The method takes no argument or any of the module's Functionality, its powered
    /// flag (bool) and the CellModule itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class OnFunctionalityChangeAttribute : Attribute
    {
    }
}
