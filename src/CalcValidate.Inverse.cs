using Unity.Mathematics;
using UnityEngine;

public partial class CalcValidate
{
    /// <summary>
    /// Where worldPosition lies in the frame of a platform at platformPosition turned by
    /// PlatformRot (Euler degrees), worked out in double precision.
    /// </summary>
    public double3 CalcInvMethod(Vector3 worldPosition, Vector3 platformPosition)
    {
        return InverseTransformPoint(worldPosition, quaternion.Euler(math.radians((float3)PlatformRot)), platformPosition);
    }
}
