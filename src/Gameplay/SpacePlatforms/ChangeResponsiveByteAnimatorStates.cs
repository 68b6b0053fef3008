/*
 * Plays an Animator state chosen by a shared byte value, using the byte as an index into
 * StateNames. The byte reference is resolved once in Awake or Start and then subscribed. The
 * current value is not applied on Start, so nothing plays until the first change.
 */
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class ChangeResponsiveByteAnimatorStates : MonoBehaviour
    {
        public MemberReference<ChangeResponsiveByte> ChangeResponsiveByte;
        [SerializeField] public Animator Animator;
        [SerializeField] public string[] StateNames;


    
        public int _previousStateSet = 0;
    
        public bool _initialized = false;

        public void Awake()
        {
            #region DynamicInitializationCheck
            if (_initialized == false)
            {
                CheckDynamicInitialization();
            }

            #endregion
        }
    
        public void Start()
        {
            if (!_initialized)
            {
                CheckDynamicInitialization();
            }
            ChangeResponsiveByte.OnValueChange += ChangeResponsiveByteChange;
        }

        public void OnDestroy()
        {
            ChangeResponsiveByte.OnValueChange -= ChangeResponsiveByteChange;
        }
    
        public void CheckDynamicInitialization()
        {
            if (!_initialized)
            {
                InitializeChangeResponsiveByte(ChangeResponsiveByte);
            }
        }

        public void InitializeChangeResponsiveByte(ChangeResponsiveByte stateIndicatingVar)
        {
            ChangeResponsiveByte.SilentSet(stateIndicatingVar, false);

            _initialized = true;
        }

        /// <summary>
        /// Example: with three names, 1 plays StateNames[1] and is remembered, and a later 5 is out
        /// of range so StateNames[1] plays again. If the remembered index is also out of range, the
        /// first name is used.
        /// </summary>
        public void ChangeResponsiveByteChange(byte val)
        {
            if (StateNames.Length > val)
            {
                Animator.Play(StateNames[val]);
                _previousStateSet = val;
            }
            else
            {
                if (StateNames.Length > _previousStateSet)
                {
                    Animator.Play(StateNames[_previousStateSet]);
                }
                else
                {
                    Animator.Play(StateNames[0]);
                }
            }
        }
    }
}
