using System.Collections.Generic;
using Opsive.Shared.StateSystem;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Traits;
using UnityEngine;
using Xunit;
using EventHandler = Opsive.Shared.Events.EventHandler;
using Scheduler = Opsive.Shared.Game.Scheduler;

namespace Game.Tests.Opsive
{
    /// <summary>
    /// The Opsive character stand-in: its event handler dispatches, abilities start and stop through the
    /// locomotion in the engine's order, and attributes keep their values.
    /// </summary>
    public class OpsiveCharacterTests
    {
        /// <summary>
        /// An ability that records the calls the locomotion makes and refuses to stop while held.
        /// </summary>
        [DefaultStartType(Ability.AbilityStartType.Manual)]
        [DefaultState("Recording")]
        private class RecordingAbility : Ability
        {
            public readonly List<string> Calls = new List<string>();
            public bool Held;

            public override bool CanStartAbility()
            {
                Calls.Add("CanStartAbility");
                return true;
            }

            public override void AbilityStarted()
            {
                base.AbilityStarted();
                Calls.Add("AbilityStarted");
            }

            public override void Update()
            {
                base.Update();
                Calls.Add("Update");
            }

            public override bool CanStopAbility(bool force)
            {
                return !Held;
            }

            public override void AbilityStopped(bool force)
            {
                base.AbilityStopped(force);
                Calls.Add("AbilityStopped");
            }
        }

        [Fact]
        public void EventHandlerDispatchesPerObjectAndGlobally()
        {
            var character = new GameObject("Character");
            var other = new GameObject("Other");
            var received = new List<string>();
            System.Action<float> onObject = value => received.Add("object " + value);
            System.Action<string> onGlobal = value => received.Add("global " + value);

            EventHandler.RegisterEvent(character, "OnJetpackRotation", onObject);
            EventHandler.RegisterEvent("OnMenu", onGlobal);
            EventHandler.ExecuteEvent(other, "OnJetpackRotation", 1f);
            EventHandler.ExecuteEvent(character, "OnJetpackRotation", 2f);
            EventHandler.ExecuteEvent("OnMenu", "open");
            EventHandler.UnregisterEvent(character, "OnJetpackRotation", onObject);
            EventHandler.UnregisterEvent("OnMenu", onGlobal);
            EventHandler.ExecuteEvent(character, "OnJetpackRotation", 3f);
            EventHandler.ExecuteEvent("OnMenu", "closed");

            Assert.Equal(new[] { "object 2", "global open" }, received);
        }

        [Fact]
        public void AbilityStartsUpdatesAndStopsThroughTheLocomotion()
        {
            var character = new GameObject("Character");
            var locomotion = character.AddComponent<UltimateCharacterLocomotion>();
            var ability = new RecordingAbility();
            locomotion.AddAbility(ability);
            var changes = new List<bool>();
            System.Action<Ability, bool> onActive = (a, active) => changes.Add(active);
            EventHandler.RegisterEvent(character, "OnCharacterAbilityActive", onActive);

            Engine.RunFrames(1);
            Assert.False(ability.IsActive);
            Assert.True(locomotion.TryStartAbility(ability));
            Assert.True(StateManager.IsStateActive(character, "Recording"));
            Engine.RunFrames(2);
            ability.Held = true;
            Assert.False(locomotion.TryStopAbility(ability));
            Assert.True(ability.IsActive);
            ability.Held = false;
            Assert.True(locomotion.TryStopAbility(ability));

            Assert.Equal(new[] { "CanStartAbility", "AbilityStarted", "Update", "Update", "AbilityStopped" }, ability.Calls);
            Assert.Equal(new[] { true, false }, changes);
            Assert.False(ability.IsActive);
            Assert.False(StateManager.IsStateActive(character, "Recording"));
            Assert.Same(ability, locomotion.GetAbility<RecordingAbility>());
            EventHandler.UnregisterEvent(character, "OnCharacterAbilityActive", onActive);
        }

        [Fact]
        public void ScheduledEventRunsWithTheFrameLoopUnlessCancelled()
        {
            var ran = new List<int>();
            Scheduler.Schedule(0f, (int value) => ran.Add(value), 1);
            var cancelled = Scheduler.Schedule(0f, () => ran.Add(2));
            Scheduler.Cancel(cancelled);
            Engine.RunFrames(1);

            Assert.Equal(new[] { 1 }, ran);
        }

        [Fact]
        public void HealthTakesDamageHealsAndDies()
        {
            var character = new GameObject("Character");
            var attributes = character.AddComponent<AttributeManager>();
            var health = character.AddComponent<CharacterHealth>();
            var died = false;
            System.Action<Vector3, Vector3, GameObject> onDeath = (position, force, attacker) => died = true;
            EventHandler.RegisterEvent(character, "OnDeath", onDeath);

            health.Damage(30f);
            Assert.Equal(70f, attributes.GetAttribute("Health").Value);
            Assert.True(health.Heal(10f));
            Assert.Equal(80f, health.HealthValue);
            health.Damage(200f);

            Assert.False(health.IsAlive());
            Assert.True(died);
            Assert.Equal(0f, attributes.GetAttribute("Health").Value);
            EventHandler.UnregisterEvent(character, "OnDeath", onDeath);
        }
    }
}
