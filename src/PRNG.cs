using System;

/// <summary>
/// Custom Random Number Generator (we can use this instead of the built in c# one when we want to be deterministic between clients).
/// Easier to call and has easier to adjust how much precision we want (rather then always returning floating point values between 0 and 1).
/// </summary>
public partial class PRNG
{
    public int m_modulo = int.MaxValue;
    /// <summary>
    /// Seeded from the clock, so different clients get different sequences unless m_rnd is
    /// replaced.
    /// </summary>
    public Random m_rnd = new Random((int)(DateTime.Now.Ticks % int.MaxValue));

    /// <summary>
    /// Result is in 0..m_modulo-1.
    /// </summary>
    public int NextInt() { return m_rnd.Next() % m_modulo; }

    /// <summary>
    /// Next never returns int.MaxValue, so the result is in [0,1).
    /// </summary>
    public float NextFloat() { return (float)m_rnd.Next() / int.MaxValue; }
}
