using System;

namespace Code.Utilities.Attributes
{
    /// <summary>
    /// Marks a type that the editor's search window of types leaves out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class HideInSearchWindowAttribute : Attribute
    {
    }
}
