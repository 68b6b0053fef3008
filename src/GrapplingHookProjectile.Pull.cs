using UnityEngine;

public partial class GrapplingHookProjectile
{
    /// <summary>
    /// Pulls the attached carryable toward the shooter when it may attract carryables.
    /// </summary>
    public void IssuePull()
    {
        if (AttachedToCarryable == null || !CanAttractCarryables || controller == null || controller.localPlayer == null)
        {
            return;
        }
        UnityEngine.Rigidbody body = AttachedToCarryable.GetComponent<UnityEngine.Rigidbody>();
        if (body == null)
        {
            return;
        }
        Vector3 towardPlayer = controller.localPlayer.transform.position - AttachedToCarryable.transform.position;
        body.AddForce(towardPlayer.normalized * Speed, ForceMode.Acceleration);
    }
}
