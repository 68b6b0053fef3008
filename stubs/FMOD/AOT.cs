// Stand-in for the engine's AOT.MonoPInvokeCallbackAttribute, which FMOD's native callbacks are marked with: inert.
using System;

namespace AOT
{
    /// <summary>Marks a static method that native code calls back into.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
