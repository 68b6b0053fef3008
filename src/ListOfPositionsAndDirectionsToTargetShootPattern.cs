/*
 * A shoot pattern configured by a serialized list of position and direction pairs; Unity can
 * serialize the list because the pair struct is marked Serializable.
 */
using SYSALIN.Space;
using System.Collections.Generic;
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public partial class ListOfPositionsAndDirectionsToTargetShootPattern : CustomNpcWeaponShootPattern
{
	[SerializeField]
	public List<ListOfPositionsAndDirectionsToTargetShootPattern.PositionAndDirection> positionsAndDirections;

	[Serializable]
	public struct PositionAndDirection
	{
		public Vector3 Position;
		public Vector3 Direction;
	}
}
