/*
 * Sets this part's local pitch to 90 minus the angle, e.g. 30 gives 60, and zeroes yaw and roll.
 */
using UnityEngine;
using System.Runtime.CompilerServices;


public partial class PivotPitchElement : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPitch(float angle)
    {
        transform.localEulerAngles = new Vector3(-angle + 90f, 0, 0);
    }
}
