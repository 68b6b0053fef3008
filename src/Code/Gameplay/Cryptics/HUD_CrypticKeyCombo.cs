using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Color = UnityEngine.Color;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// HUD for the key-combo game, with one gizmo per key in the combo.
    /// </summary>
    public class HUD_CrypticKeyCombo : MonoBehaviour, IHUDCrypticCore
    {
        [SerializeField] public HUD_CrypticKeyGizmo keyTemplate;
        [SerializeField] public HUD_CrypticInfo _crypticInfo;
        [SerializeField] public TextMeshProUGUI _activityInfo;
        [SerializeField] public TextMeshProUGUI _interactingInfo;
        [SerializeField] public TextMeshProUGUI _quittingInfo;
        /// <summary>
        /// Fully qualified with global:: because this type lives in another namespace.
        /// </summary>
        public global::Gameplay.Cryptic.CrypticKeyCombo _keyCombo;

        public List<HUD_CrypticKeyGizmo> instances = new List<HUD_CrypticKeyGizmo>();

        public Color _defaultColor;
        /// <summary>
        /// Alpha given to keys that are no longer active.
        /// </summary>
        public float DeactivatedAlpha;

        public HUD_CrypticInfo CrypticInfo => _crypticInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(CrypticCore core) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyCrypticInfo() { }

        /// <summary>
        /// Maps an input direction to a rotation angle for the arrow graphic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetDirectionInAngles(AbilityInputAction direction) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInputChanged() {}
    }
}
