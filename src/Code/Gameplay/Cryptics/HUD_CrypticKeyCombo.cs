/*
 * Shows a key-combo cryptic as a row of arrow gizmos, one per key, cloned from a hidden template
 * and rotated to each key's direction. Awake must run before Activate, so that the template's
 * color is saved as the default before the template is hidden. Activate subscribes to the combo's
 * OnInputChanged and builds the gizmos, and each change then recolors them from the combo's
 * currentIndex. Deactivate unsubscribes, destroys the clones and hides the HUD.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Color = UnityEngine.Color;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class HUD_CrypticKeyCombo : MonoBehaviour, IHUDCrypticCore
    {
        [SerializeField] public HUD_CrypticKeyGizmo keyTemplate;
        [SerializeField] public HUD_CrypticInfo _crypticInfo;
        [SerializeField] public TextMeshProUGUI _activityInfo;
        [SerializeField] public TextMeshProUGUI _interactingInfo;
        [SerializeField] public TextMeshProUGUI _quittingInfo;
        /// <summary>
        /// The global:: qualifier is needed because, inside Code.Gameplay.Cryptics, the name
        /// Gameplay would first resolve to Code.Gameplay.
        /// </summary>
        public global::Gameplay.Cryptic.CrypticKeyCombo _keyCombo;

        public List<HUD_CrypticKeyGizmo> instances = new List<HUD_CrypticKeyGizmo>();

        public Color _defaultColor;
        /// <summary>
        /// This alpha is given to keys already entered; the rest of their color stays the default.
        /// </summary>
        public float DeactivatedAlpha;

        public HUD_CrypticInfo CrypticInfo => _crypticInfo;

        /// <summary>
        /// The template's color is the keys' default; the template itself stays hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            _defaultColor = keyTemplate.GetColor();
            keyTemplate.Activate(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate()
        {
            if (_keyCombo != null)
            {
                _keyCombo.OnInputChanged -= OnInputChanged;
                _keyCombo = null;
            }
            foreach (var instance in instances)
            {
                instance.SelfDestroy();
            }
            instances.Clear();
            _crypticInfo.Deactivate();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// One key gizmo a key of the combo, its arrow turned to the key's direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(CrypticCore core)
        {
            _keyCombo = core as global::Gameplay.Cryptic.CrypticKeyCombo;
            if (_keyCombo == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            ApplyCrypticInfo();
            _keyCombo.OnInputChanged += OnInputChanged;
            foreach (var key in _keyCombo.combo)
            {
                // Clones go under the template's parent, so they share its layout.
                var instance = Instantiate(keyTemplate, keyTemplate.transform.parent);
                instance.Activate(true);
                // The rotation is about Z: Up and any unlisted action stay at 0, Right turns -90,
                // Down 180 and Left 90.
                instance.transform.localEulerAngles = new Vector3(0, 0, GetDirectionInAngles(key));
                instances.Add(instance);
            }
            // Called once here so colors and highlight are correct before the first input.
            OnInputChanged();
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
        public float GetDirectionInAngles(AbilityInputAction direction)
        {
            switch (direction)
            {
                case AbilityInputAction.Right:
                    return -90;
                case AbilityInputAction.Down:
                    return 180;
                case AbilityInputAction.Left:
                    return 90;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Keys already pressed fade to the deactivated alpha, the key expected next is
        /// highlighted, the rest keep the default color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInputChanged()
        {
            for (int i = 0; i < instances.Count; i++)
            {
                var color = _defaultColor;
                // Example: with currentIndex 2, keys 0 and 1 fade, key 2 is highlighted and later
                // keys keep the default. When currentIndex equals the key count, every key fades
                // and none is highlighted.
                if (i < _keyCombo.currentIndex)
                {
                    color.a = DeactivatedAlpha;
                }
                instances[i].SetColor(color);
                instances[i].Highlight(i == _keyCombo.currentIndex);
            }
        }
    }
}
