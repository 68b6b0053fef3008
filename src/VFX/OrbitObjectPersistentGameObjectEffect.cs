/*
 * Reveals pre-existing child objects of a parent, such as cracks, one for each threshold fraction
 * of starting hit points lost. Every child is hidden at setup. Each child is then shown at most
 * once, picked at random as damage tiers rise.
 */
namespace VFX
{
	public sealed class OrbitObjectPersistentGameObjectEffect : AbstractOrbitObjectEffect
	{
		[UnityEngine.Header("Basic info")]
		[UnityEngine.SerializeField]
		public float threshold;
		[UnityEngine.Header("Reference the parent to PRE-EXISTING gameobjects like CRACKS - these objects will be toggled on as damage is taken")]
		[UnityEngine.SerializeField]
		public UnityEngine.Transform persistentDamageEffectParent;
		public readonly System.Collections.Generic.List<UnityEngine.GameObject> _hiddenEffects = new();

		public float _lastHitPointTier;
		public float _startHitPoints;
	
		public override void InitEffects()
		{
			_orbitObject = GetObjectOwner();
			// Setup needs an owner, a positive threshold for the tier division and a parent.
			if (_orbitObject == null || threshold <= 0f || persistentDamageEffectParent == null)
			{
				return;
			}
			foreach (UnityEngine.Transform child in persistentDamageEffectParent)
			{
				child.gameObject.SetActive(false);
				_hiddenEffects.Add(child.gameObject);
			}
			_startHitPoints = _orbitObject.HitPoints;
			_lastHitPointTier = 0f;
			_orbitObject.HitPointsChanged += (hitPoints, previous) =>
			{
				if (_startHitPoints <= 0f)
				{
					return;
				}
				// Example: with threshold 0.25 and hit points at 40% of the start, (1 - 0.4) /
				// 0.25 = 2.4, which floors to tier 2, so two objects become visible.
				var tier = UnityEngine.Mathf.Floor((1f - _orbitObject.HitPoints / _startHitPoints) / threshold);
				// Healing never hides objects again, and the loop stops once no hidden objects
				// remain.
				while (_lastHitPointTier < tier && _hiddenEffects.Count > 0)
				{
					_lastHitPointTier++;
					var index = UnityEngine.Random.Range(0, _hiddenEffects.Count);
					_hiddenEffects[index].SetActive(true);
					// Removing the shown object keeps it from being picked again.
					_hiddenEffects.RemoveAt(index);
				}
			};
		}
	}
}
