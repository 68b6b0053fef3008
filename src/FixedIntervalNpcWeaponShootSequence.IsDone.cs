public partial class FixedIntervalNpcWeaponShootSequence
{
	/// <summary>
	/// The sequence ends once every shot has been made.
	/// </summary>
	public override bool IsDone() => shotsMade >= Shots;
}
