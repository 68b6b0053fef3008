namespace Gameplay.Damage
{
    /// <summary>
    /// One hit on the player: how much, of which type, who dealt it (null for the environment),
    /// whether it overrides the usual damage handling and whether it is reported to the server.
    /// </summary>
    public partial class DamageDataPlus
    {
        public float Amount;
        public UnityEngine.Object Damager;
        public bool ToOverride;
        public bool ToSendToServer;
        public DamageType Type;
    }
}
