/*
 * Becomes true when an ability becomes active on the local avatar. It can be limited to moments
 * when the avatar is piloting or when it is operating a cannon.
 */
using System;
using System.Runtime.CompilerServices;
using Cinemachine;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class LocalPlayerStartedSitting : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public bool onlyCheckHelm;
        [SerializeField]
        public bool onlyCheckWeapon;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // Unregistering first keeps a single registration if Activate runs twice.
            // LocalPlayer.LocalAvatar must exist when this runs.
            Opsive.Shared.Events.EventHandler.UnregisterEvent<Ability, bool>(LocalPlayer.LocalAvatar.gameObject, "OnCharacterAbilityActive", AbilityStartToggled);
            Opsive.Shared.Events.EventHandler.RegisterEvent<Ability, bool>(LocalPlayer.LocalAvatar.gameObject, "OnCharacterAbilityActive", AbilityStartToggled);
            // Deactivate clears listeners, which unregisters it from the same avatar.
            var avatar = LocalPlayer.LocalAvatar.gameObject;
            listeners.Add(() => Opsive.Shared.Events.EventHandler.UnregisterEvent<Ability, bool>(avatar, "OnCharacterAbilityActive", AbilityStartToggled));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AbilityStartToggled(Ability ability, bool isActive)
        {
            // Abilities turning off are ignored, and a failed helm or cannon check returns without
            // change, so the value never goes back to false here. With both flags set, both checks
            // must pass.
            if (isActive)
            {
                if (onlyCheckHelm && LocalPlayer.LocalAvatar.IsPilotting() == false)
                    return;
                
                if (onlyCheckWeapon && LocalPlayer.LocalAvatar.IsOperatingACannon() == false)
                    return;
                
                SetValue(true, BuildContext(this));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }
    }
}
