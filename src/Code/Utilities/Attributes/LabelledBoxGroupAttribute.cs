using System;

namespace Code.Utilities.Attributes
{
    /// <summary>
    /// Inspector hint: shows the members of the marked type or field together in one box, headed
    /// by the label (the member's own name when none is given).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field | AttributeTargets.Property)]
    public class LabelledBoxGroupAttribute : Attribute
    {
        public readonly string Label;

        public LabelledBoxGroupAttribute(string label = null)
        {
            Label = label;
        }
    }
}
