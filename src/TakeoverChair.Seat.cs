using Opsive.UltimateCharacterController.Character.Abilities;

public partial class TakeoverChair
{
    /// <summary>
    /// The chair's seat: the ability that a character sitting in it interacts through.
    /// </summary>
    public class Seat
    {
        public Ability interactAbility;
    }

    public Seat seat = new Seat();
}
