/*
 * Scales a target between offlineVector and onlineVector with DOTween. TweenIn activates the
 * target when its tween plays; TweenOut deactivates it when its tween is killed, which includes
 * finishing.
 */
using DG.Tweening;
using UnityEngine;

namespace VFX
{
    public class TweenObjectScaleTransition : MonoBehaviour
    {
        [SerializeField] 
        public float durationIn;
        [SerializeField] 
        public float durationOut;

        [SerializeField] 
        public Ease easeIn;
        [SerializeField] 
        public Ease easeOut;

        [SerializeField] 
        public Vector3 offlineVector;
        [SerializeField] 
        public Vector3 onlineVector;

        [SerializeField] 
        public Transform target;

        public Tweener tween;
        
        public void TweenIn()
        {
            // Kill(true) completes the running tween before killing it, so an interrupted TweenOut
            // still snaps and runs its OnKill; OnPlay of the new tween then reactivates the
            // target.
            tween.Kill(true);
            tween = target.transform.DOScale(onlineVector, durationIn).SetEase(easeIn).OnPlay(OnTweenInStarted);
        }
        
        public void TweenOut()
        {
            tween.Kill(true);
            tween = target.transform.DOScale(offlineVector, durationOut).SetEase(easeOut).OnKill(OnTweenOutKilled);
        }

        public void OnTweenInStarted()
        {
            target.gameObject.SetActive(true);
        }

        public void OnTweenOutKilled()
        {
            target.gameObject.SetActive(false);
        }
    }
}
