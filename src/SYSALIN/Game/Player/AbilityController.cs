namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Names of the character abilities' message hub events.
    /// </summary>
    public static class AbilityController
    {
        /// <summary>
        /// Published with the ability and whether it became active, whenever one starts or stops.
        /// </summary>
        public const string OnActivateAbilityCallback = "AbilityController.OnActivateAbility";
    }
}
