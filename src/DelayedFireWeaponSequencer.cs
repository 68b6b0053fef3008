public partial class DelayedFireWeaponSequencer : CustomNpcWeaponShootSequence
{
	/// <summary>
	/// Time to wait before the weapon fires.
	/// </summary>
	public float Delay;
	public float timePassed;

	public override void OnSequenceStarted() { }

	public override void Tick(float deltaTime) { }
}
