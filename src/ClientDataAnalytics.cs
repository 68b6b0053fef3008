/// <summary>
/// The numbers this client gathers about its own play for analytics.
/// </summary>
public static class ClientDataAnalytics
{
    public static readonly DamageAnalytics PlayerDamageAnalytics = new DamageAnalytics();

    /// <summary>
    /// Damage the local player dealt and took in the session.
    /// </summary>
    public class DamageAnalytics
    {
        public float DamageDone;
        public float DamageTaken;

        public void AddDamageDone(float amount) => DamageDone += amount;

        public void AddDamageTaken(float amount) => DamageTaken += amount;

        public void Reset()
        {
            DamageDone = 0f;
            DamageTaken = 0f;
        }
    }
}
