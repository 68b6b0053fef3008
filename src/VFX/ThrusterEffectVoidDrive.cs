namespace VFX
{
	/// <summary>
	/// Thruster effect for void drive jumps, with separate rates for rising and falling.
	/// </summary>
	public class ThrusterEffectVoidDrive : ThrusterEffectBase
	{
		[UnityEngine.SerializeField]
		public float upSpeed;
		[UnityEngine.SerializeField]
		public float downSpeed;

		/// <summary>
		/// Value the effect is moving toward; _goingUp tells which of the two rates applies.
		/// </summary>
		public float _targetValue;

		public bool _goingUp;

		/// <summary>
		/// Moves the effect value toward _targetValue, at upSpeed per second while rising and
		/// downSpeed per second while falling.
		/// </summary>
		public override void UpdateEffectValue()
		{
			_goingUp = _targetValue > _newSpeedValue;
			var speed = _goingUp ? upSpeed : downSpeed;
			_newSpeedValue = UnityEngine.Mathf.MoveTowards(_newSpeedValue, _targetValue, speed * UnityEngine.Time.deltaTime);
		}
	}
}
