/*
 * Blocks a ChangeResponsiveBool from switching on unless a CarryablesSocket is in the chosen full
 * or empty state. Awake resolves the member reference and adds ValidateTurnOn to its
 * OnChangeValidation event, and OnDestroy removes the same handler, so the member checks with this
 * component before each change while it lives. A refused turn-on logs an error and, if enabled,
 * shows the quick warning.
 */
using UnityEngine;
using SYSALIN.Ship.Hull;
using Code.Utilities.Attributes;

using DebugUtility = Gameplay.Utilities.DebugUtility;

namespace Gameplay.Power
{
    /// <summary>
    /// For controlling <see cref="ChangeResponsiveBool"/> based on <see cref="CarryablesSocket"/> status.
    /// </summary>
    public class ChangeValidatorSocketBased : MonoBehaviour
    {
        #region Setup
        [SerializeField]
        public MemberReference<ChangeResponsiveBool> targetMember;
        [SerializeField]
        public CarryablesSocket targetSocket;

        [BoolToggleButtons("Validate when Full", "Validate when Empty")]
        [SerializeField]
        public bool validateWhenFull;

        [BoolToggleButtons("Display QuickWarning", "Don't Display QuickWarning")]
        [SerializeField]
        public bool displayQuickWarning;
        [SerializeField]
        public DefaultableLocalizedString quickWarning;
        #endregion
        #region Project

        #region Lifecycle

        public void Awake()
        {
            // The reference has to be resolved before Value is read; when it resolves to null no
            // handler is added and OnDestroy has nothing to remove.
            targetMember.RetrieveAttribute();

            if(targetMember.Value != null)
            {
                targetMember.Value.OnChangeValidation += ValidateTurnOn;
            }
        }

        public void OnDestroy()
        {
            if (targetMember.Value != null)
            {
                targetMember.Value.OnChangeValidation -= ValidateTurnOn;
            }
        }

        #endregion
        #region Change Validation

        /// <summary>
        /// Returns true to let the change through; changes toward off pass without any socket
        /// check.
        /// </summary>
        public bool ValidateTurnOn(bool isOn, bool toOn)
        {
            if (!toOn) return true;

            if (HasCorrectPayloadState()) return true;

            DebugUtility.LogErrorFormat(this,
                $"Cannot change {targetMember} because it failed the extra validation provided by {gameObject.name}'s {GetType().Name}");

            if(displayQuickWarning)
            {
                InstanceManager.QuickInfo.AddInfo(this, quickWarning);
            }

            return false;
        }

        public bool HasCorrectPayloadState()
        {
            // Example: validateWhenFull false and an empty socket give true, so turning on is
            // allowed.
            return validateWhenFull ? targetSocket.IsFull : !targetSocket.IsFull;
        }
        #endregion
        #endregion
    }
}
