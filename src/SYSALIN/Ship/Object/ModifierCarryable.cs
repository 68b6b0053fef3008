using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ResourceAssets;

using Gameplay.Carryables;
using Gameplay.Utilities;

using SYSALIN.Game.Player;

using SYSALIN.Objects;

using SYSALIN.Ship.Abilities;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Ship.Object
{
    public class ModifierCarryable : CarryableObject
    {
        [SerializeField] public string hudIconName;
        [SerializeReference] public List<ModCarryableAbility> abilities = new List<ModCarryableAbility>();

        /// <summary>
        /// Joins each ability's description, one per line; empty when there are no abilities.
        /// </summary>
        public virtual string HudIconName => hudIconName;
        public List<ModCarryableAbility> Abilities => abilities;
        public string AbilityDescription
        {
            get
            {
                var sb = new System.Text.StringBuilder();

                sb.AppendJoin('\n', Abilities.Select(x => x.Description));

                return sb.ToString();
            }
        }

        /// <summary>
        /// Largest remaining-time fraction over all abilities; 0 when the list is empty or every
        /// fraction is zero or below.
        /// </summary>
        public float MaxTimeLeftFraction
        {
            get
            {
                var max = 0f;

                foreach(var ability in Abilities)
                {
                    if(ability.TimeLeftFraction > max)
                        max = ability.TimeLeftFraction;
                }

                return max;
            }
        }

        /// <summary>
        /// Attach and detach apply to every ability; detach takes no module, so each ability is
        /// expected to remember its own.
        /// </summary>
        public void AttachToModule(CellModule module)
        {
            foreach(var ability in Abilities)
            {
                ability.StartApplyToModule(module);
            }
        }

        public void DetachFromModule()
        {
            foreach(var ability in Abilities)
            {
                ability.EndApplyToModule();
            }
        }

        public void AddAbility(ModCarryableAbility ability)
        {
            abilities.Add(ability);
        }
    }
}
