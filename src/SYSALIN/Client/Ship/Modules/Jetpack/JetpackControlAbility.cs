using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Jetpack
{
    /// <summary>
    /// The jetpack control on a character: jetpack visuals below it are driven from it and take
    /// their pivot from it, where visuals outside it make their own.
    /// </summary>
    public class JetpackControlAbility : MonoBehaviour
    {
    }
}
