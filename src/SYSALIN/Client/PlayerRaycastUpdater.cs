/*
 * Runs the environment interaction raycast every LateUpdate, using the ability found on the
 * scene's character locomotion in Awake.
 */
using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Client
{
    public class PlayerRaycastUpdater : MonoBehaviour
    {
        public LocalPlayer Player;
        public EnvironmentInteract environmentInteract;

        public void Awake()
        {
            environmentInteract = FindObjectOfType<Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion>()?.GetAbility<EnvironmentInteract>();
        }

        public void LateUpdate()
        {
            environmentInteract.Raycast();
        }
    }
}
