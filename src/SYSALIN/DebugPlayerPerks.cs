/*
 * Debug menu page, active only in the main game scene, that toggles player perks through
 * PlayerStateService. OnGUI draws a single button for the Mercenary perk, DrawPerk draws the same
 * enable or disable button for any perk passed in, and GetActivePerks lists each held perk with
 * its stack count.
 */
using System.Collections.Generic;
using Client.Player;
using ResourceAssets;
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN
{
    public class DebugPlayerPerks : IDebug
    {
        public string MenuName { get; } = "Player Perks";
        
        public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
        {
        }
        
        public void OnExit()
        {
        }
        
        public void OnGUI()
        {
            // The label and the action both follow this one read, so a click always flips the
            // state the button showed.
            var mercEnabled = PlayerStateService.Get.HasPerk(PerkBuffs.PerkMercenary);
            if (GUILayout.Button($"{(mercEnabled ? "Disable" : "Enable")}  Mercenary Perk (all weapons offhand)"))
            {
                if (mercEnabled)
                {
                    PlayerStateService.Get.TryRemovePerk(PerkBuffs.PerkMercenary);
                }
                else
                {
                    PlayerStateService.Get.TryAddPerk(PerkBuffs.PerkMercenary);
                }
            }
        }

        public void DrawPerk(PerkBuffRef buff)
        {
            var playerState = PlayerStateService.Get;
            var hasPerk = playerState.HasPerk(buff);
            if (GUILayout.Button($"{(hasPerk ? "Disable" : "Enable")}  {buff.Name}"))
            {
                if (hasPerk)
                {
                    playerState.TryRemovePerk(buff);
                }
                else
                {
                   playerState.TryAddPerk(buff); 
                }
            }
        }

        public void Update()
        {
        }

        public void UpdateIntervaled()
        {
        }

        public bool EnabledInActiveScene(string activeSceneName)
        {
            return activeSceneName == SceneService.Get.MainGameSceneName;
        }
        
        public List<(string, int)> GetActivePerks()
        {
            var playerState = PlayerStateService.Get;
            var debugPerks = new List<(string, int)>();
            foreach (var perkRef in playerState.Perks)
            {
                // Pairs each perk's name with its stack count, in the order playerState.Perks
                // yields them; a fresh list is built on every call.
                debugPerks.Add((perkRef.Name, playerState.GetPerkStacks(perkRef)));
            }

            return debugPerks;
        }
    }
}
