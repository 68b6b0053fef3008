using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Who is in combat against which side: each attacker is kept with the side it attacks and,
    /// when a countdown was generated, the time its conflict runs out without new attacks.
    /// </summary>
    public class ConflictManager
    {
        /// <summary>
        /// How long a conflict with a countdown lasts after the attacker's last attack, in seconds.
        /// </summary>
        public const float CONFLICT_COUNTDOWN_SECONDS = 30f;

        private static ConflictManager instance;

        public static ConflictManager Instance
        {
            get => instance ??= new ConflictManager();
            set => instance = value;
        }

        public readonly Dictionary<OrbitObject, ConflictEntry> Attackers = new Dictionary<OrbitObject, ConflictEntry>();

        /// <summary>
        /// Registers the attacker as in combat against the side; with generateCountdown the
        /// conflict ends CONFLICT_COUNTDOWN_SECONDS after this attack, else it lasts until removed.
        /// </summary>
        public void AddAttacker(OrbitObject attacker, ConflictSide against, bool generateCountdown)
        {
            if (attacker == null)
            {
                return;
            }

            Attackers[attacker] = new ConflictEntry(against, generateCountdown ? Time.time + CONFLICT_COUNTDOWN_SECONDS : float.PositiveInfinity);
        }
    }

    /// <summary>
    /// One attacker's conflict: the side it attacks and when it runs out.
    /// </summary>
    public readonly struct ConflictEntry
    {
        public readonly ConflictSide Against;
        public readonly float EndTime;

        public ConflictEntry(ConflictSide against, float endTime)
        {
            Against = against;
            EndTime = endTime;
        }
    }
}
