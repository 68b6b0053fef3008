/*
 * Property attribute that carries one Type, given at construction, for Unity's inspector to read.
 */
using System;
using UnityEngine;

public class RequireInterfaceAttribute : PropertyAttribute
{
    public Type RequiredType { get; set; }

    public RequireInterfaceAttribute(Type requiredType)
    {
        RequiredType = requiredType;
    }
}
