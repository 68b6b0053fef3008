namespace SYSALIN.Ship.Object
{
    public partial interface ILifeform
    {
        /// <summary>
        /// A player's character is a homunculus; any other lifeform is of unknown kind.
        /// </summary>
        IdentityType GetIdentityType() => this is SYSALIN.Game.Player.Player ? IdentityType.Homunculus : IdentityType.Unknown;

        LifeState GetCurrentState() => State;
    }
}
