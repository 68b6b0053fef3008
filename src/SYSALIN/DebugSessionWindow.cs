/*
 * Debug menu page shown in every scene except the main game scene. OnGUI can draw a QA quest list
 * built from cachedTwists, with buttons that start a twist and open the quest config panel or
 * launch the game, then a stash size line when a ClientGameManager exists, and a row of build,
 * session and player status readouts once the game has started. Its fields are static, so the
 * toggle, scroll positions and cached list outlive any one instance.
 */
using System.Collections.Generic;
using SYSALIN.UI;
using Client.Player;
using ResourceAssets;
using UnityEngine;
using UnityEngine.InputSystem;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using Logger = SYSALIN.Debug;

namespace SYSALIN
{
    public class DebugSessionWindow : IDebug
    {
        public string MenuName => "Debug Session";
        public bool disableInterdiction = false;

        public static Vector2 _sidebarScrollPosition;
        public static int _currencyModifyValue;
        public static int _resourceModifyValue;
        public static int _healthModifyPercent;
        public static float _healthModifyValue;
        public static int _playerDamageTypeIndex;
        public static string _playerDamageTypeName;
        public static bool showQaQuests;
        public static List<MonoBehaviourDef> cachedTwists = new List<MonoBehaviourDef>();
        
        
        public static Vector2 ScrollPosition { get; set; }

        public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput)
        {
        }

        public void OnOpen(){}
        
        public void OnExit()
        {
        }

        public void OnGUI()
        {
            // QA Quests Shortcut.
            // ----------------------------------------------------------------------------------
            if (showQaQuests)
            {
                GUILayout.BeginHorizontal();
                
                GUILayout.Space(10f);
                // Two scroll views nest here; the EndScrollView calls below close them in reverse
                // order, inner first.
                _sidebarScrollPosition = GUILayout.BeginScrollView(_sidebarScrollPosition);

                GUILayout.Space(10f);
                
                ScrollPosition = GUILayout.BeginScrollView(ScrollPosition);
                GUILayout.Space(10f);

                GUILayout.Label($"Debug Quest Space");
                GUILayout.Label($"{cachedTwists.Count} found");

                for (var i = 0; i < cachedTwists.Count; i++)
                {
                    var questPair = cachedTwists[i];
                    // The as cast gives null for any other asset type, which is logged and skipped
                    // so one bad entry does not stop the list.
                    var questPairAsset = questPair.GetAsset() as TwistQuestAsset;
                    if (questPairAsset == null)
                    {
                        Logger.LogWarning($"{questPair.name} not a twist asset!");
                        continue;
                    }
                    
                    GUILayout.BeginHorizontal();
                    {
                        GUILayout.Space(8f);
                        // Stage starts the twist and opens the config panel; only twists that
                        // force sector origins also get Start, which launches straight into the
                        // game.
                        if (GUILayout.Button("Stage"))
                        {
                            TwistService.Get.StartNewTwist(questPair);
                            NavigationManager.Get.LaunchConfigQuestPanel();
                        }

                        if (questPairAsset.ForcesSectorOrigins)
                        {
                            if (GUILayout.Button("Start"))
                            {
                                TwistService.Get.StartNewTwist(questPair);
                                NavigationManager.Get.LaunchGame();
                            }
                        }
                        else
                        {
                            // Twists without forced origins get two buttons that set PaniState
                            // directly instead.
                            if (GUILayout.Button("PaniState >> Last"))
                            {
                                PlayerStateService.Get.SetPaniState(10, 1);
                                return;
                            }

                            if (GUILayout.Button("PaniState >> 1st"))
                            {
                                PlayerStateService.Get.SetPaniState(1, 0);
                                return;
                            }
                        }
                        
                        GUILayout.Space(10f);
                        // Example: display name Relay, difficulty 3 and asset name q_relay read as
                        // "Relay (T3 Nq_relay)".
                        GUILayout.Label($"{questPairAsset.DetailPageConfig.displayName} (T{questPairAsset.TaskDifficulty} N{questPair.AssetGuid.Name})");
                        GUILayout.Space(16f);
                    }
                    GUILayout.EndHorizontal();
                }
                
                GUILayout.Space(10f);
                GUILayout.EndScrollView();

                GUILayout.Space(10f);
                GUILayout.EndScrollView(); // End Debug sidebar pieces.
                
                GUILayout.Space(10f);
                GUILayout.EndHorizontal();
            }
            else
            {
                GUILayout.Space(10f);
            }
            
            // The flip takes effect from the next GUI pass, since the quest list for this pass has
            // already been drawn.
            if (GUILayout.Button(showQaQuests ? "Hide QA Quests" : "Show QA Quests"))
                showQaQuests = !showQaQuests;

            if (ClientGameManager.Get.Exists)
            {
                GUILayout.Space(3f);
                GUILayout.BeginHorizontal();
                
                var qmClient = InventoryService.Get;
                var assets = qmClient.GameAssetContainer;
                // A limit of -1 is shown as unlimited: 12 items with limit -1 read "Stash Size 12
                // / INF.", and with limit 40 they read "12 / 40".
                var startValue = qmClient.GetContainerLimit(assets);
                GUILayout.Label($"Stash Size {qmClient.GetItemCount(assets)} / {(startValue == -1 ? "INF." : $"{startValue}")}");
                
                GUILayout.EndHorizontal();
                GUILayout.Space(3f);
            }
            
            GUILayout.BeginHorizontal();
            // Buttons drawn in the label style serve as plain text; their click results are
            // ignored.
            GUILayout.Button($"Build: {Application.version}", GUI.skin.label);
            
            if (ClientGameManager.Get.Exists) // Player Data
            {
                GUILayout.Button($"| T{ClientGameManager.Get.SessionTicks}", GUI.skin.label);
                
                if (GameState.Get.IsGameStarted)
                {
                    var company = CompanyService.Get.CompanyAsset;
                    // The null-conditional keeps a missing company or faction asset from throwing
                    // while the row is drawn.
                    GUILayout.Button(company?.name, GUI.skin.label);
                    
                    var faction = CompanyService.Get.FactionAsset;
                    GUILayout.Button(faction?.name, GUI.skin.label);
                    
                    // Reading WorldStatus and PlayerTransform requires a local player instance
                    // once the game has started.
                    var host = CGPlayerManager.LocalInstance;
                    var ws = host.WorldStatus;
                    var pos = ws.WorldPosition;
                    var rot = host.PlayerTransform.Rotation;
                    
                    GUILayout.Button($"{ws}");
                    // Position shows two decimals and rotation the raw x, y and z of the
                    // quaternion; e.g. position (1.234, 0, -5) prints m[1.23x0.00x-5.00].
                    GUILayout.Button($"@ m[{pos.x:F2}x{pos.y:F2}x{pos.z:F2}] r[{rot.x}x{rot.y}x{rot.z}x]");
                    
                    var stability = MapStabilityService.Get;
                    GUILayout.Button($"Phase: {stability.ZonePhase}", GUI.skin.label);
                    GUILayout.Button($"- T{stability.HadesTicks}", GUI.skin.label);
                    
                    // The CheatsActive marker appears only for training configurations.
                    if (ClientGameManager.Get.IsTrainingConfig)
                    {
                        GUILayout.Button("CheatsActive", GUI.skin.label);
                    }
                }
            }
            
            GUILayout.EndHorizontal();
        }

        public void Update()
        {
        }

        public void UpdateIntervaled()
        {   
        }

        public bool EnabledInActiveScene(string activeSceneName)
        {
            // The inverse of the perk and spawn pages, which appear only in the main game scene.
            return activeSceneName != SceneService.Get.MainGameSceneName;
        }
    }
}
