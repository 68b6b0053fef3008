/*
 * Settings for a void jump: the rotation offset, charge and jump durations, signature type, and
 * the context info that NpcAISpawn places above a summoned unit.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Serialization;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public partial class DataVoidJump : BaseData
    {
        public float MaxRotationDegreeOffset;
        public float ChargeDuration;
        public float JumpDuration;
        public SignatureType TypeOfJumpSignature;
        public ContextInfo JumpContextInfo;
    }
}
