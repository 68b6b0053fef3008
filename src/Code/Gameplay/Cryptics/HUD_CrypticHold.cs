/*
 * Shows a CrypticHold session as a slider, with one marker over the fill area for each remaining
 * skill check. Activate subscribes to the game's skill-check, success and stop events and paints
 * the markers. A passed check removes the first marker, matching the game's removal of its own
 * first check. Update copies progress every frame and repaints whenever the game's check count
 * differs from the marker count. Deactivate unsubscribes, destroys the markers and hides the HUD.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class HUD_CrypticHold : MonoBehaviour, IHUDCrypticCore
    {
        /// <summary>
        /// The CrypticHold being shown; null while the HUD is inactive.
        /// </summary>
        public CrypticHold _hammerGame;
        [SerializeField] public Slider _minigameField;
        [SerializeField] public RectTransform fillArea;
        [SerializeField] public RectTransform sliderRect;
        [SerializeField] public RectTransform obstaclePrefab;
        [SerializeField] public HUD_CrypticInfo _crypticInfo;
        [SerializeField] public TextMeshProUGUI _activityInfo;
        [SerializeField] public TextMeshProUGUI _interactingInfo;
        [SerializeField] public TextMeshProUGUI _quittingInfo;

        /// <summary>
        /// Markers are kept in the same order as the game's CurrentSkillChecks, so index 0 matches
        /// the next check.
        /// </summary>
        public List<RectTransform> ActiveSkillChecks;

        public HUD_CrypticInfo CrypticInfo => _crypticInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // The list is created here because ClearSkillChecks and RemoveSkillCheck iterate it
            // without a null check.
            ActiveSkillChecks = new List<RectTransform>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(CrypticCore core)
        {
            _hammerGame = core as CrypticHold;
            if (_hammerGame == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            ApplyCrypticInfo();
            _hammerGame.OnSkillCheckSuccessful += RemoveSkillCheck;
            _hammerGame.OnSuccess += Success;
            _hammerGame.OnStoppedWithoutCompletion += Quit;
            PaintSkillChecks();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyCrypticInfo()
        {
            _crypticInfo.ApplyCrypticInfo(null);
            _activityInfo.text = _crypticInfo.ActivityInfo.String;
            _interactingInfo.text = _crypticInfo.InteractingInfo.String;
            _quittingInfo.text = _crypticInfo.QuittingInfo.String;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Success(CrypticCore obj)
        {
            Deactivate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Quit(CrypticCore obj)
        {
            Deactivate();
        }

        /// <summary>
        /// Shows the progress, and paints the markers again when a failed attempt brought back the
        /// skill checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (_hammerGame == null)
                return;

            _minigameField.value = _hammerGame.NormalizedProgress;
            // The list is null after the game stops. Example: of three checks one is passed,
            // leaving two checks and two markers; a failure then restores three checks, so 3
            // differs from 2 and the markers are repainted.
            if (_hammerGame.CurrentSkillChecks != null && _hammerGame.CurrentSkillChecks.Count != ActiveSkillChecks.Count)
                PaintSkillChecks();
        }

        /// <summary>
        /// One marker a skill check ahead, anchored over its window of the fill area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PaintSkillChecks()
        {
            // Existing markers are destroyed first, so a repaint never doubles them.
            ClearSkillChecks();
            foreach (var check in _hammerGame.CurrentSkillChecks)
            {
                var marker = Instantiate(obstaclePrefab, fillArea);
                marker.gameObject.SetActive(true);
                // Anchors use normalized fill-area space. A check from 0.4 to 0.6 spans 40% to 60%
                // of the width at full height, and the zero offsets make the rect exactly that
                // span.
                marker.anchorMin = new Vector2(check.LowerEnd, 0);
                marker.anchorMax = new Vector2(check.UpperEnd, 1);
                marker.offsetMin = Vector2.zero;
                marker.offsetMax = Vector2.zero;
                ActiveSkillChecks.Add(marker);
            }
        }

        private void ClearSkillChecks()
        {
            foreach (var marker in ActiveSkillChecks)
            {
                Destroy(marker.gameObject);
            }
            ActiveSkillChecks.Clear();
        }

        /// <summary>
        /// The passed skill check's marker goes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSkillCheck()
        {
            // Returns quietly when there is no marker to remove.
            if (ActiveSkillChecks.Count == 0)
                return;

            Destroy(ActiveSkillChecks[0].gameObject);
            ActiveSkillChecks.RemoveAt(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate()
        {
            if (_hammerGame != null)
            {
                _hammerGame.OnSkillCheckSuccessful -= RemoveSkillCheck;
                _hammerGame.OnSuccess -= Success;
                _hammerGame.OnStoppedWithoutCompletion -= Quit;
                _hammerGame = null;
            }
            // Markers are destroyed even when no game was attached.
            ClearSkillChecks();
            _crypticInfo.Deactivate();
            gameObject.SetActive(false);
        }

    }
}
