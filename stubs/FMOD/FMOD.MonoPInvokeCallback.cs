// Stand-in for FMOD's own MonoPInvokeCallback attribute (FMOD), which native callbacks are marked with: inert.
using System;

namespace FMOD
{
    /// <summary>Marks a static method that FMOD's native code calls back into.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
