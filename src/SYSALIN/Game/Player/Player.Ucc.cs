using Opsive.UltimateCharacterController.Character;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The player's character controller (its Locomotion), when it has one.
        /// </summary>
        public bool TryGetUcc(out UltimateCharacterLocomotion locomotion)
        {
            locomotion = Locomotion;
            return locomotion != null;
        }
    }
}
