using System;

namespace Code.Utilities.Attributes
{
    /// <summary>
    /// Marks a type kept for outside use, which the editor's type pickers leave out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class PublicAttribute : Attribute
    {
    }
}
