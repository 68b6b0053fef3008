using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// HUD for the hold game, with skill-check markers laid over the slider's fill area.
    /// </summary>
    public class HUD_CrypticHold : MonoBehaviour, IHUDCrypticCore
    {
        /// <summary>
        /// This field holds a CrypticHold despite its name.
        /// </summary>
        public CrypticHold _hammerGame;
        [SerializeField] public Slider _minigameField;
        [SerializeField] public RectTransform fillArea;
        [SerializeField] public RectTransform sliderRect;
        /// <summary>
        /// Template for the skill-check markers drawn on the slider.
        /// </summary>
        [SerializeField] public RectTransform obstaclePrefab;
        [SerializeField] public HUD_CrypticInfo _crypticInfo;
        [SerializeField] public TextMeshProUGUI _activityInfo;
        [SerializeField] public TextMeshProUGUI _interactingInfo;
        [SerializeField] public TextMeshProUGUI _quittingInfo;

        /// <summary>
        /// Marker objects on screen, intended to stay in step with the game's CurrentSkillChecks.
        /// </summary>
        public List<RectTransform> ActiveSkillChecks;

        public HUD_CrypticInfo CrypticInfo => _crypticInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(CrypticCore core) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyCrypticInfo() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Success(CrypticCore obj) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Quit(CrypticCore obj) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PaintSkillChecks() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSkillCheck() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate() {}

    }
}
