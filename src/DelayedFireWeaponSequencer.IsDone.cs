public partial class DelayedFireWeaponSequencer
{
	/// <summary>
	/// The sequence ends once the delay has passed.
	/// </summary>
	public override bool IsDone() => timePassed >= Delay;
}
