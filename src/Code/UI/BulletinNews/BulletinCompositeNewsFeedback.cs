/*
 * Switches the bulletin's composite-news signal on and off. When the supplier reports news, it
 * enables the post-game feedback node, lights the diode and plays the optional sound. When the
 * manager reports the news as viewed, it disables the node and darkens the diode. The
 * subscriptions exist only between OnEnable and OnDisable.
 */
using SYSALIN.Client;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;

namespace Code.UI.BulletinNews
{
    public class BulletinCompositeNewsFeedback : MonoBehaviour
    {
        [SerializeField] public BulletinManager manager;
        [SerializeField] public BulletinNewsSupplier newsSupplier;
        [SerializeField] public SYSALIN.Client.Ship.Views.Diode diode;
        [FormerlySerializedAs("audio")] [SerializeField] public StudioEventEmitter newsAudio;
        [SerializeField] public GameObject newsOverlay;

        public void OnEnable()
        {
            manager.OnNewsViewed += NewsViewed;
            newsSupplier.OnCompositeNewsAvailable += CompositeNewsAvailable;
        }

        public void OnDisable()
        {
            manager.OnNewsViewed -= NewsViewed;
            newsSupplier.OnCompositeNewsAvailable -= CompositeNewsAvailable;
        }

        public void NewsViewed()
        {
            PostGameManager.Instance.TryDisableFeedback(CompositeNewsFeedback.BulletinNode);
        
            diode.enabled = false;
            diode.Emissive = 0;
        }

        public void CompositeNewsAvailable(bool b)
        {
            PostGameManager.Instance.TryEnableFeedback(CompositeNewsFeedback.BulletinNode);
        
            diode.enabled = true;
            diode.Emissive = 1;

            // The emitter is null-checked here, unlike manager, newsSupplier and diode, which must
            // be assigned before OnEnable runs.
            if (newsAudio != null)
                newsAudio.Play();
        }
    }
}
