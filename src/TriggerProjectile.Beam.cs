using UnityEngine;

/// <summary>
/// TriggerProjectile laid along a beam: the trigger follows the beam's points.
/// </summary>
public partial class TriggerProjectile
{
	/// <summary>
	/// The beam's points as last set; the trigger starts at the first and faces the last.
	/// </summary>
	public Vector3[] beamPositions;

	public void SetPositions(Vector3[] positions)
	{
		beamPositions = positions;
		if (positions == null || positions.Length == 0)
			return;

		transform.position = positions[0];
		Vector3 direction = positions[positions.Length - 1] - positions[0];
		if (direction.sqrMagnitude > 0f)
			transform.rotation = Quaternion.LookRotation(direction);
	}
}
