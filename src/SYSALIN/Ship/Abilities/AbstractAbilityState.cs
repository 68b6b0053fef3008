using Photon.Pun;
using System;
using System.Collections.Generic;
using ModuleId = System.Int32;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Base class for ability state.
    /// However you probably don't want to use this directly, but
    /// whatever is inheriting for it.
    /// </summary>
    public abstract class AbstractAbilityState : IPunObservable
    {
        #region Fields

        /// <summary>
        /// Equality and hashing use only the behaviour type and the guid; Ability and isEnabled are
        /// not part of it.
        /// </summary>
        public Type abilityBehaviourType;
        public ModuleAbility ability;
        public int abilityGuid;
        public bool isEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// The module that handles the ability logic.
        /// </summary>
        public ModuleAbility Ability
        {
            get => ability;
            // Assigning a new ability pushes the stored enabled state to it straight away, so the
            // two cannot drift apart.
            set
            {
                if (ability == value)
                    return;

                ability = value;
                if (value != null)
                {
                    value.SetEnabled(isEnabled);
                }
            }
        }

        /// <summary>
        /// The GUID of the ability. This is composite of the view and stage index.
        /// </summary>
        public int AbilityGuid
        {
            get => abilityGuid;
            set => abilityGuid = value;
        }

        /// <summary>
        /// The ability enabled state.
        /// </summary>
        public virtual bool IsEnabled
        {
            get => isEnabled;
            set
            {
                // Only a real change reaches the ability; setting the same value again sends
                // nothing.
                if (isEnabled == value)
                    return;

                isEnabled = value;
                ability?.SetEnabled(value);
            }
        }

        #endregion

        #region Untiy Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as AbstractAbilityState);
        }

        public override int GetHashCode()
        {
            // Combines the two fields used by Equals, so equal states hash alike and the states
            // work as dictionary or set keys.
            var hashCode = -523578525;
            hashCode = hashCode * -1521134295 + EqualityComparer<Type>.Default.GetHashCode(abilityBehaviourType);
            hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(abilityGuid);
            return hashCode;
        }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // This should be implemented on sub classes
        }

        /// <summary>
        /// ModuleUtils decodes the composite guid back into its module id and stage index.
        /// </summary>
        public override string ToString() =>
            $"[AbilityState (AbilityType: {abilityBehaviourType}, ModuleId: {ModuleUtils.GetModuleIdFromAbilityGuid(abilityGuid)}, StageIndex: {ModuleUtils.GetStageIndexFromAbilityGuid(abilityGuid)}, IsEnabled: {IsEnabled})]";

        /// <summary>
        /// Updates the behaviour as per the state.
        /// </summary>
        public void UpdateBehaviour()
        {
            if (ability != null)
            {
                ability.SetEnabled(isEnabled);
            }
        }

        /// <summary>
        /// Whether or not the ability state can be enabled (e.g. checking required player inventory items etc.)
        /// </summary>
        public virtual bool CanEnable() => true;

        /// <summary>
        /// Matches the override of Equals(object); the two must keep comparing the same fields.
        /// </summary>
        public bool Equals(AbstractAbilityState other)
        {
            return other != null &&
                   EqualityComparer<Type>.Default.Equals(abilityBehaviourType, other.abilityBehaviourType) &&
                   abilityGuid == other.abilityGuid;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the ability guid given the view ID and the stage index.
        ///
        /// 23 bits is all we need for the ID because the max bits required for a view ID is 21. See:
        /// https://doc.photonengine.com/realtime/current/gameplay/view-ids
        /// We'll reserve the 31th bit (first bit) for future use. That leaves 8 bits for the stage index.
        /// </summary>
        public static ModuleId GetAbilityGuid(int viewId, int stageIndex) =>
            (viewId << 8) | stageIndex;

        #endregion
    }
}
