/*
 * Marks a field, rather than each list element, with the name of the method that references are
 * added through; the name defaults to AddReference.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Code.Utilities.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    [DontApplyToListElements]
    public class DropZoneAttribute : PropertyAttribute
    {
        public readonly string callback;

        public string AddMethodName => string.IsNullOrEmpty(callback) ? "AddReference" : callback;
    }
}
