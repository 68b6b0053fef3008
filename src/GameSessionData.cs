/*
 * Wraps a GameSession in a ScriptableObject, so that each session setup is an asset made from the
 * Game Session menu and can be referenced, as DefaultAssetTable does.
 */
using System;
using Gameplay.Quests;
using Opsive.UltimateCharacterController.Objects;
using Opsive.UltimateCharacterController.Utility;
using ResourceAssets;
using UnityEngine;
using Code.Gameplay;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

[CreateAssetMenu(menuName = "Game Session/Create Game Session Scriptable Object")]
public class GameSessionData : ScriptableObject
{
    public GameSession SessionData;
}
