/*
 * Becomes true when the local player leaves the clone tube, optionally only in the hub scene, only
 * with space tokens, or only with unviewed unlocks.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class LocalPlayerExitedClonetube : AbstractScenarioClassifierCondition
    {
        public bool OnlyInHub;
        public bool OnlyIfTokenAvailable;
        public bool OnlyIfNewUnlockAvailable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            Player.Player.LocalPlayerExitedClonetube += PlayerExitedCloneTube;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            Player.Player.LocalPlayerExitedClonetube -= PlayerExitedCloneTube;
            base.Deactivate(gracefulShutdown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayerExitedCloneTube(Player.Player player)
        {
            // Each enabled filter that fails returns early without changing the value, so every
            // enabled filter must pass. For example, OnlyIfTokenAvailable with 0 tokens ignores
            // the exit.
            if (OnlyInHub && SceneChangeManager.CurrentSceneType != SpaceHubScene.Type)
                return;

            if (OnlyIfTokenAvailable && InMemoryPlayerPersistenceData.I.SpaceTokens <= 0)
                return;

            if (OnlyIfNewUnlockAvailable && InMemoryPlayerPersistenceData.I.PlayerUnlocks.CheckUnviewedUnlocksExist() == false)
                return;

            // The exiting player is passed into the context.
            SetValue(true, BuildContext(this, player));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }
    }
}
