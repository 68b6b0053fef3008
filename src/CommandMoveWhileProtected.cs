/*
 * An AI command that carries a destination point and the list of objects acting as its protectors.
 */
using SYSALIN.Space;
using ResourceAssets;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Sirenix.OdinInspector;
using Random = UnityEngine.Random;

public class CommandMoveWhileProtected : Gameplay.NPC.AI.BaseCommand
{
	public Vector3 Destination;
	public List<OrbitObject> Protectors;

	/// <summary>
	/// Leaves Destination at Vector3.zero and Protectors null.
	/// </summary>
	public CommandMoveWhileProtected() { }

	/// <summary>
	/// Stores the caller's list by reference, so later changes to that list show through
	/// Protectors.
	/// </summary>
	public CommandMoveWhileProtected(Vector3 destination, List<OrbitObject> protectors)
	{
		Destination = destination;
		Protectors = protectors;
	}
}
