/*
 * Debug menu page that grants a chosen reward asset by one of three routes. OnGUI draws a selector
 * for the route, a text field that picks the target container by name each frame, status labels
 * for the container and master-client mode, a search field and a scroll view around the
 * unlockables list. DrawUnlockButton turns a click into a direct profile unlock, a session popup
 * or a rewards-tab request, according to the stored route.
 */
using System;
using ResourceAssets;
using SYSALIN.GameLoopStateMachine;
using UnityEngine;
using Log = SYSALIN.Debug;

namespace SYSALIN
{
    public class DebugPlayerProfile : IDebug
    {
        /// <summary>
        /// Values run 0 to 2 in declared order; OnGUI clamps to that range and matches button
        /// positions to them.
        /// </summary>
        public enum RewardAction : byte { DirectUnlock, SessionPopup, AddToRewardsTab }

        public RewardAction selectedRewardAction = RewardAction.SessionPopup;
        public IResourceAssetContainer targetContainer = GameReg.Rewards;
        public string MenuName => "Debug Player Profile";
        public string searchFilter = "";
        public Vector2 unlockListScrollPosition;
        
        public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput) { }
        public void OnExit() { }
        
        public void OnGUI()
        {
            if (GUILayout.Button("Open Chaos IDE"))
            {
                // Switches the debug menu to the DebugGameStateListings page, found by its menu
                // index.
                DebugService.ShowMenuUI(DebugService.Get.GetMenuIndex<DebugGameStateListings>());
            }
            
            // The clamped index marks the current route's button with the box style; e.g.
            // SessionPopup is 1, so the middle button is boxed.
            var index = Mathf.Clamp((int)selectedRewardAction, 0, 2);
            GUILayout.Label($"Reward Action ({selectedRewardAction})");
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Direct Unlock", index == 0 ? GUI.skin.box : GUI.skin.button)) selectedRewardAction = RewardAction.DirectUnlock;
            if (GUILayout.Button("Session Popup", index == 1 ? GUI.skin.box : GUI.skin.button)) selectedRewardAction = RewardAction.SessionPopup;
            if (GUILayout.Button("Add To Rewards", index == 2 ? GUI.skin.box : GUI.skin.button)) selectedRewardAction = RewardAction.AddToRewardsTab;
            GUILayout.EndHorizontal();
            GUILayout.Space(10f);
            
            // The field shows the current container's name and the typed text is looked up again
            // each frame, so editing the name switches containers.
            targetContainer = GameReg.Get.ContainerForName(GUILayout.TextField(targetContainer.ContainerName));
            GUILayout.Label("Reward Is Resource?");
            GUILayout.Label(targetContainer.ContainsResources.ToString());
            GUILayout.Label("Is Server? (only container-based methods)");
            GUILayout.Label(GameMasterService.Get.IsMasterClientMode.ToString());
            searchFilter = GUILayout.TextField(searchFilter);
            // The list is rebuilt only on Layout so the Layout and Repaint passes of one frame
            // lay out the same entries.
            if (Event.current.type == EventType.Layout) PopulateList(targetContainer);

            unlockListScrollPosition = GUILayout.BeginScrollView(unlockListScrollPosition);
            {
                DrawUnlockablesList();
            }
            GUILayout.EndScrollView();
        }

        public void PopulateList(IResourceAssetContainer container)
        {
        } 

        public void DrawUnlockablesList()
        {
        }

        /// <summary>
        /// Acts only on the frame the button is clicked. The direct route writes into the profile
        /// through the container, while the other two send the asset guid as a string.
        /// </summary>
        public void DrawUnlockButton(string buttonText, IResourceAssetContainer container, GUIDUnion entryAssetGuid)
        {
            if (!GUILayout.Button(buttonText)) return;
            switch (selectedRewardAction)
            {
                case RewardAction.DirectUnlock:
                    container.ProvideAssetToProfile(entryAssetGuid);
                    break;
                    
                case RewardAction.SessionPopup:
                    GameState.Get.SendRewardPopup(entryAssetGuid.Guid.ToString());
                    break;
                    
                case RewardAction.AddToRewardsTab:
                    RewardsService.Get.SendRewardRequest(new RewardData(entryAssetGuid.Guid.ToString()));
                    break;
            }
        }
        
        public void Update() { }
        
        public void UpdateIntervaled() { }
        
        public bool EnabledInActiveScene(string activeSceneName) { return true; }
    }
}
