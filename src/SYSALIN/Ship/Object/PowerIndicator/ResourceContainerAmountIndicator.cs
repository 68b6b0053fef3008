/*
 * Shows how full a resource container is: each time its amount changes, a bar is tweened to the
 * fraction held and a diode shows green, red or blinking red.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Ship.Object;
using DG.Tweening;
using UnityEngine;

namespace SYSALIN.Ship.Object.PowerIndicator
{
    public class ResourceContainerAmountIndicator : MonoBehaviour
    {
        public readonly float _midThreshold = 34;  // не включно
        public readonly float _lowThreshold = 0.1f;    // не включно
        [SerializeField] public ResourceContainer resourceCarryable;
        [SerializeField] public Transform targetTransform;
        [SerializeField] public Diode diode;

        public void Awake()
        {
            resourceCarryable.OnResourceUpdated += OnResourceUpdated;
        }

        public void OnResourceUpdated()
        {
            targetTransform.DOScaleX(resourceCarryable.Amount / resourceCarryable.MaxAmount.Value, 1f);
            // Green needs more than a thirty-fourth of the maximum: with MaxAmount 389 the line is
            // about 11.44, so 20 is green, 5 is red and 0.05 blinks red.
            if (resourceCarryable.Amount > resourceCarryable.MaxAmount.Value/_midThreshold)
            {
                diode.ChangeView(ColorView.Green, SoundType.Op);
                return;
            }
            if (resourceCarryable.Amount < _lowThreshold)
            {
                diode.ChangeView(ColorView.Blink_Red, SoundType.Stop);
                return;
            }

            diode.ChangeView(ColorView.Red, SoundType.Stop);
        }

    }
}
