/*
 * Shows a point defence turret's ammo count on a text label, scaled by ammoDisplayMultiplication.
 * Start writes the value at once and raises OnAmmoAvailable or OnAmmoDepleted. After that, Update
 * calls CheckAmmoState each frame, which compares the turret's AmmoCount with _lastAmmoCount and,
 * on a change, tweens the label from the old scaled value to the new one. A count of zero or less
 * skips the tween and shows the red zero instead. _lastAmmoCount is the only state carried between
 * frames, and each change raises one of the two events, not just changes that cross zero.
 */
using System.Runtime.CompilerServices;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    public class KineticPointDefenceScreenDisplay : MonoBehaviour
    {
        public const string OUT_OF_AMMO = "<color=#F00>0</color>";

        public UnityEvent OnAmmoDepleted;
        
        public UnityEvent OnAmmoAvailable;
        
        [Header("Display")]
        [SerializeField]
        public KineticPointDefenseModule kpd;
        
        [SerializeField]
        public TMP_Text ammoCountLabel;
        [SerializeField]
        public TMP_Text displayNameLabel;
        [SerializeField]
        public float countDuration;
        [SerializeField]
        public float ammoDisplayMultiplication;

        public float _lastAmmoCount;
        public Tweener _tween;

        /********************************************************************/
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            _tween?.Kill();

            if(null != ammoCountLabel)
            {
                if (kpd.AmmoCount > 0)
                {
	                // N0 formats a whole number with group separators, so 20 rounds with a
	                // multiplier of 10 shows 200.
	                ammoCountLabel.text = $"{(kpd.AmmoCount * ammoDisplayMultiplication):N0}";

	                OnAmmoAvailable?.Invoke();
                }
                else
                {
	                ammoCountLabel.text = $"<color=#F00>0</color>";
					
	                OnAmmoDepleted?.Invoke();
                }
            }
            
            _lastAmmoCount = kpd.AmmoCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            CheckAmmoState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckAmmoState()
        {
            if (kpd.AmmoCount != _lastAmmoCount)
            {
                // Example: multiplier 10 and a count going from 40 to 20 makes the tween run from
                // 400 down to 200 over countDuration seconds.
                var endValue = kpd.AmmoCount * ammoDisplayMultiplication;
            
                //background number changing
                _tween?.Kill();
            
                if(null != ammoCountLabel)
                {
                    // The getter reads _lastAmmoCount, which still holds the old count here
                    // because it is updated only after this block.
                    _tween= DOTween.To(
                                       () => _lastAmmoCount * ammoDisplayMultiplication, 
                                       x  => ammoCountLabel.text = $"{x:N0}", 
                                       endValue, 
                                       countDuration
                                       )
                                   .SetLoops(0)
                                   .SetEase(Ease.Linear);
                }
                
                // When ammo runs out, the count stops at once and shows the red zero.
                if (endValue <= 0)
                {
					if(null != ammoCountLabel)
					{
						_tween?.Kill();
						ammoCountLabel.text = OUT_OF_AMMO;
					}
					
                    OnAmmoDepleted?.Invoke();
                } 
                else
                {
                    OnAmmoAvailable?.Invoke();
                }
		       
                // Recording the count after the tween and events means the next frame sees no
                // change until AmmoCount moves again.
                _lastAmmoCount = kpd.AmmoCount;
            }
        }
        
    }
}
