/*
 * An abstract target finder with an origin transform, target archetype, modifiable range and an
 * invisibility flag; subclasses decide whether a target is in view.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Gameplay.Utilities;
using Sirenix.OdinInspector;
using System;
using UnityEngine;

public abstract partial class TargetFindingMethod
{
	public Transform targetFinderTransform;
	public CsObjectReference TargetArchetype;
	public ModifiableFloat Range;
	public bool SeesInvisible;

	public abstract bool IsTargetInView(OrbitObject target);
}
