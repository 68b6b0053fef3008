/*
 * A component with Unity's Start and OnDestroy messages and an EnableUI method; all three have
 * empty bodies and change no state.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Player.HUD
{
    public class HUD_ToggleBehavior : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableUI(bool enable) 
        {
        
        }
    }
}
