using SYSALIN.Ship.Modules;
using SYSALIN.Ship.TargetLocking;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine.InputSystem;

namespace Gameplay.TacticalTargeting {
    public class ClearTacticalTargets : InputActionAbility, IRequiresActivationSource {
        
        public TargetLockComponent targetLockComponent;
        public SYSALIN.Ship.Modules.Helm helm;

        public IAbilityActivator AbilityActivator { get; set; }

        public override void AbilityStarted() {
            helm.GetCurrentMasterHelm(out var network);
            // Without a master helm network that has context, locks are left as they are and the
            // ability is stopped right away.
            if (!network.HasContext) { StopAbility(); base.AbilityStarted(); return; } // cannot unlock targets
            if (targetLockComponent is not null) targetLockComponent.ClearAllLocks();
            // StopAbility is called before base.AbilityStarted, so the input listeners added by
            // the base are added after the stop.
            StopAbility();
            base.AbilityStarted();
        }

        // Doing nothing in performed because currently not using the input action for other things
        public override void ActionPerformed(InputAction.CallbackContext context) { }
    }
}
