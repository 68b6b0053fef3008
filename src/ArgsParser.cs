/*
 * Awake runs before scripts with a higher execution order and passes any scene launch arguments to
 * __InitializeWithArgs; without them it does nothing.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using UnityEngine;

[DefaultExecutionOrder(-20000)]
public partial class ArgsParser : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        var launchArgsScene = CommandLineArgsUtils.GetLaunchArgsOfScene();
        
        if(launchArgsScene != null) __InitializeWithArgs(launchArgsScene);
    }
}
