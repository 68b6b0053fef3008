namespace SYSALIN.Rewards
{
    /// <summary>
    /// The kinds of pending reward a profile holds: an item to unlock, an achievement to grant, an
    /// item to mark unseen, an exchange result, or a token payment.
    /// </summary>
    public enum RewardTypes
    {
        UNLOCK,
        ACHIEVEMENT,
        UNSEEN,
        EXCHANGE,
        TOKEN,
    }
}
