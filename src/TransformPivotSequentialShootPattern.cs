/*
 * A shoot pattern over a list of shoot-point transforms, with a current index into that list.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Space;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public partial class TransformPivotSequentialShootPattern : CustomNpcWeaponShootPattern
{
	public int currentShootIndex;
	public List<Transform> ShootPoints;
}
