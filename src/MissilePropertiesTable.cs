/*
 * Holds missile targeting settings: the angle and range of a priority cone, plus a field for the
 * squared range.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MissilePropertiesTable", menuName = "CG/Data Tables/MissilePropertiesTable")]
public class MissilePropertiesTable : DataTable <MissilePropertiesTable> {
	public float PriorityConeAngle;
	public float PriorityConeRange;
	public float priorityConeRangeSquaredCached;
}
