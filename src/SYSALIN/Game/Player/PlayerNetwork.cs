using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A player as the network shows it: the player and its colour profile.
    /// </summary>
    public class PlayerNetwork
    {
        /// <summary>
        /// The player's colours and putting them on its character's renderers.
        /// </summary>
        public class ColorProfile
        {
            public readonly Player owner;
            public Color PrimaryColor = Color.white;
            public Color SecondaryColor = Color.gray;

            public ColorProfile(Player owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Puts the primary colour and the secondary colour ("_SecondaryColor") on every
            /// renderer of the character.
            /// </summary>
            public void ApplyColors()
            {
                if (owner == null)
                {
                    return;
                }
                foreach (var renderer in owner.GetComponentsInChildren<Renderer>(true))
                {
                    var material = renderer.material;
                    if (material == null)
                    {
                        continue;
                    }
                    material.color = PrimaryColor;
                    material.SetColor("_SecondaryColor", SecondaryColor);
                }
            }
        }

        public readonly Player Player;
        public readonly ColorProfile Profile;

        public PlayerNetwork(Player player)
        {
            Player = player;
            Profile = new ColorProfile(player);
        }
    }
}
