/*
 * A shoot pattern using a list of shoot-point transforms, with a spread angle and a
 * forward-shooting option.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Space;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public partial class TransformPivotShootPattern : CustomNpcWeaponShootPattern
{
	public bool ShootForwards;
	public float SpreadAngle;
	public List<Transform> ShootPoints;
}
