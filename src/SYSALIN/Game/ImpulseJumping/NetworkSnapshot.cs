namespace SYSALIN.Game.ImpulseJumping
{
    /// <summary>
    /// When a networked update was sent and received (server seconds, and client game time), and
    /// the simulation factor it is played back with.
    /// </summary>
    public struct NetworkSnapshot
    {
        public double ServerSentTime;
        public double ServerReceivingTime;
        public float ClientReceivingTime;
        public float SimulationFactor;
    }
}
