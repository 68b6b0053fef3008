/*
 * While enabled, listens for game settings changes and copies the head-bob setting into the local
 * player's Animator bool, but only when its controller defines that parameter.
 */
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client
{

    public class LocalPlayerAnimatorController : MonoBehaviour
    {
        public Animator LocalPlayerAnimator;
        public static readonly int HeadBobbingActiveHash = Animator.StringToHash(HEADBOBBING_PARAMETER_NAME);
        public const string HEADBOBBING_PARAMETER_NAME = "HeadBobbing_Active";
        
        public void OnEnable()
        {
            GameSettings.SettingsChanged += OnSettingsChanged;
        }

        public void OnDisable()
        {
            GameSettings.SettingsChanged -= OnSettingsChanged;
        }
        
        public void OnSettingsChanged()
        {
            // Checks by hash first, so controllers without the head-bob parameter are left
            // untouched.
            if(!LocalPlayerAnimator.runtimeAnimatorController.HasParameter(HeadBobbingActiveHash)) return;
            
            LocalPlayerAnimator.SetBool(HEADBOBBING_PARAMETER_NAME, GameSettings.S.gameplay.headBob);
        }
    }

}
