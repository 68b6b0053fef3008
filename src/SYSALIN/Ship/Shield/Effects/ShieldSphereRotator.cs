/*
 * Spins a shield effect object about an axis chosen from the first shield segment's facing. In
 * Update, the speed eases toward a target that the animator's segment event sets, moving from
 * maxRotationSpeed with no segments to rotationSpeedWhenFull with all of them. Each hit on a
 * subscribed segment adds an extra turn, and when the emitter's segments change, hit handlers move
 * to the current segments.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules.Shield;
using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Ship.Shield.Effects {
	public class ShieldSphereRotator : MonoBehaviour {
		[SerializeField] public ShieldModule parentModule;
		[SerializeField] public ShieldEmitterAnimatorEffect shieldAnimator;
		[SerializeField] public Transform rotationObject;
		[SerializeField] public float maxRotationSpeed;
		[SerializeField] public float rotationSpeedWhenFull;
		/// <summary>
		/// Update only ever raises this, so a lower target leaves the speed where it is.
		/// </summary>
		public float _currentSpeed;
		public float _targetSpeed;
		/// <summary>
		/// Copy of the segment list at the last subscription, so handlers can be detached from
		/// exactly those segments after the emitter's list changes.
		/// </summary>
		public List<ShieldDamagable> _lastSegments;
		public Vector3 _rotationAxis;
		public List<ShieldDamagable> _shieldSegments => parentModule.ShieldEmitter.ShieldSegments;

		public void Reset()
		{
			parentModule = GetComponentInParent<ShieldModule>();
			shieldAnimator = GetComponentInParent<ShieldEmitterAnimatorEffect>();
		}
		
		public void Awake() {
			shieldAnimator.OnShieldSegmentsChanged += ShieldChanged;
		}

		public void Start() {
			parentModule.ShieldEmitter.SegmentsChanged += OnShieldSegmentsChanged;
            
			OnShieldSegmentsChanged();
		}

		public void OnShieldSegmentsChanged() {
			if( !shieldAnimator.ShieldActive ) {
				return;
			}
			
			if( _lastSegments != null ) {
				foreach( var lastSegment in _lastSegments ) {
					lastSegment.ShieldHit -= ShieldHit;
				}
			}

			foreach( var shieldSegment in _shieldSegments ) {
				shieldSegment.ShieldHit += ShieldHit;
			}

			UpdateRotationAxis();
			_lastSegments = new(_shieldSegments);
		}

		public void ShieldHit( DamageType _, Vector3 __, Quaternion ___, bool ____)
		{
			// One hit turns by maxRotationSpeed times the frame time times 180 degrees; e.g. 1 at
			// 60 frames per second is 3 degrees.
			rotationObject.Rotate(_rotationAxis, maxRotationSpeed * Time.deltaTime * 180.0f);
		}
		
		public void UpdateRotationAxis()
		{
			if( _shieldSegments.Count == 0 ) {
				return;
			}
            
			var segment = _shieldSegments[0];
			var direction = ShieldDirectionUtils.RotationToShieldDirection( segment.transform.rotation );

			_rotationAxis = direction switch {
				ShieldDirection.Forward => Vector3.up,
				ShieldDirection.Right => Vector3.forward,
				ShieldDirection.Backward => Vector3.up,
				ShieldDirection.Left => Vector3.forward,
				_ => throw new System.ArgumentOutOfRangeException(nameof(direction), $"ShieldDirection {direction} not supported")
			};
		}

		public void OnDestroy() {
			foreach( var segment in _shieldSegments ) {
				segment.ShieldStateChanged -= shieldAnimator.OnShieldSegmentStateChange;
				segment.ShieldHit -= ShieldHit;
			}
		}

		public void ShieldChanged() {
			_targetSpeed = GetTargetSpeed();
		}
		
		public float GetTargetSpeed() {
			// Interpolates by segment share; e.g. 2 of 4 segments, max 1 and full 0.2 give 0.5 ×
			// (0.2 − 1) + 1 = 0.6.
			return ( parentModule.ShieldEmitter.ShieldSegments.Count / ( float )parentModule.ShieldEmitter.MaxShields )
			       * ( rotationSpeedWhenFull - maxRotationSpeed )
			       + maxRotationSpeed;
		}

		
		public void Update()
		{
			if( !enabled || !gameObject.activeInHierarchy ) {
				return;
			}

			if( _currentSpeed < _targetSpeed ) {
				// Speed grows by 0.1 per second, so going from 0 to 0.6 takes six seconds.
				_currentSpeed = Mathf.Min(_currentSpeed + Time.deltaTime * 0.1f, _targetSpeed);
			}
			
			rotationObject.Rotate(_rotationAxis, _currentSpeed * Time.deltaTime * 180.0f);
		}
	}
}
