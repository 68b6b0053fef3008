/*
 * A serializable list of orbit-object targets, built either empty or from colliders.
 */
using System.Collections.Generic;

namespace SYSALIN.Space
{
	[System.Serializable]
	public class TargetCollection
	{
		public List<OrbitObject> targets;

		public TargetCollection()
		{
			targets = new List<OrbitObject>();
		}

		/// <summary>
		/// The orbit objects that own <paramref name="colliders"/>, each once.
		/// </summary>
		public TargetCollection(List<UnityEngine.Collider> colliders) : this()
		{
			foreach (var collider in colliders)
			{
				// A null collider, or one with no orbit object above it, adds nothing.
				var target = collider != null ? collider.GetComponentInParent<OrbitObject>() : null;
				// Contains keeps each ship once even when several of its colliders are passed; the
				// check is linear, so n colliders cost up to n squared comparisons.
				if (target != null && !targets.Contains(target))
				{
					targets.Add(target);
				}
			}
		}
	}
}
