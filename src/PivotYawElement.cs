/*
 * Sets this part's local yaw to the negated angle, e.g. 30 gives -30, and zeroes pitch and roll.
 */
using UnityEngine;
using System.Runtime.CompilerServices;


public partial class PivotYawElement : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetYaw(float angle)
    {
        transform.localEulerAngles = new Vector3(0, -angle, 0);
    }
}
