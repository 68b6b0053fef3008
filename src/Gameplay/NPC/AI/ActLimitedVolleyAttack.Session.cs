using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    public partial class ActLimitedVolleyAttack
    {
        public ActLimitedVolleyAttack()
        {
        }

        /// <summary>
        /// An attack of the given number of volleys.
        /// </summary>
        public ActLimitedVolleyAttack(int volleysToFire)
        {
            AmountVolleysToFire = volleysToFire;
        }

        /// <summary>
        /// The weapons fired (WeaponsToFireIndices under the name behaviours set it by).
        /// </summary>
        public List<int> ProjectileIndicesToFire
        {
            get => WeaponsToFireIndices;
            set => WeaponsToFireIndices = value;
        }

        /// <summary>
        /// The volleys still to fire in this attack session; it counts down as volleys fire, and
        /// setting it grants that many more from now.
        /// </summary>
        public int ProjectilesToFire
        {
            get => AmountVolleysToFire - volleysFired;
            set => AmountVolleysToFire = volleysFired + value;
        }

        /// <summary>
        /// Starts a new attack session: no volley fired yet; the target is kept.
        /// </summary>
        public void ResetAttackSession()
        {
            volleysFired = 0;
            State = ActionState.Idle;
        }
    }
}
