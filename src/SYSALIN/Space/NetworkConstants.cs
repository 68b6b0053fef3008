namespace SYSALIN.Space
{
    /// <summary>
    /// Keys of the actor data a player's custom properties carry: the table itself, then whether
    /// it holds a shield override, the shield's hit points, and its restore and recharge delays.
    /// </summary>
    public static class NetworkConstants
    {
        public const string ACTORDATA_PARAM_1 = "ActorData";
        public const string ACTORDATA_PARAM_2 = "ActorData.ShieldOverride";
        public const string ACTORDATA_PARAM_3 = "ActorData.ShieldCurrentHp";
        public const string ACTORDATA_PARAM_4 = "ActorData.ShieldRestoreDelay";
        public const string ACTORDATA_PARAM_5 = "ActorData.ShieldRechargeDelay";
    }
}
