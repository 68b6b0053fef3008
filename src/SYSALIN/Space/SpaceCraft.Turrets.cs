using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using SYSALIN.Game.Player;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft's model: which ship it is built as.
        /// </summary>
        public SpaceCraftModel Model = new SpaceCraftModel();

        /// <summary>
        /// The interaction ability of the local character aboard this craft, or null.
        /// </summary>
        public Ability Interact => Get<EnvironmentInteract>();

        /// <summary>
        /// The local character's ability of the given type while the local player is aboard this
        /// craft; otherwise null.
        /// </summary>
        public T Get<T>() where T : Ability
        {
            var localPlayer = CgGame.Player as LocalPlayer;
            if (localPlayer == null || localPlayer.AttachedSpacecraft != this)
            {
                return null;
            }
            UltimateCharacterLocomotion locomotion = localPlayer.CharacterLocomotion;
            return locomotion != null ? locomotion.GetAbility<T>() : null;
        }
    }

    /// <summary>
    /// A craft's model: the id of the ship it is built as.
    /// </summary>
    public class SpaceCraftModel
    {
        public string ModelId;
    }

    /// <summary>
    /// A craft that belongs to a mission.
    /// </summary>
    public class MissionSpaceCraft : SpaceCraft
    {
    }
}
