using Opsive.UltimateCharacterController.Character.Abilities;

public partial class LocalPlayerManager
{
    /// <summary>
    /// Hands on the local character's ability starts and stops. It hooks the character's
    /// "OnCharacterAbilityActive" event once the character exists and a listener subscribes, and
    /// keeps the last ability change so it can be read after the fact.
    /// </summary>
    public class PlayerInteractor
    {
        public const string ABILITY_ACTIVE_EVENT = "OnCharacterAbilityActive";

        public Ability LastAbility;
        public bool LastAbilityActive;

        public object _hookedTo;
        public Observer<Ability, bool> _cachedAbilityStartEvent;

        public event Observer<Ability, bool> CachedAbilityStartEvent
        {
            add
            {
                _cachedAbilityStartEvent += value;
                HookLocalCharacter();
            }
            remove
            {
                _cachedAbilityStartEvent -= value;
            }
        }

        /// <summary>
        /// Registers on the local character's ability event; does nothing until the local player
        /// has spawned or when it is already hooked to that character.
        /// </summary>
        public void HookLocalCharacter()
        {
            var actor = Instance.FirstLocalActor;
            if (actor == null || ReferenceEquals(_hookedTo, actor.gameObject))
            {
                return;
            }

            if (_hookedTo != null)
            {
                Opsive.Shared.Events.EventHandler.UnregisterEvent<Ability, bool>(_hookedTo, ABILITY_ACTIVE_EVENT, OnAbilityActive);
            }

            _hookedTo = actor.gameObject;
            Opsive.Shared.Events.EventHandler.RegisterEvent<Ability, bool>(_hookedTo, ABILITY_ACTIVE_EVENT, OnAbilityActive);
        }

        public void OnAbilityActive(Ability ability, bool active)
        {
            LastAbility = ability;
            LastAbilityActive = active;
            _cachedAbilityStartEvent?.Invoke(ability, active);
        }
    }

    public static readonly PlayerInteractor LocalPlayerInteractor = new PlayerInteractor();
}
