/*
 * Keeps the breaking-news jingle in step with the current entry: a breaking entry starts it if it
 * is not already playing, and any other entry stops it if it is playing. With no emitter assigned,
 * nothing plays or stops.
 */
using FMODUnity;
using UnityEngine;

namespace Code.UI.BulletinNews
{
    public class BulletinSoundEffect : MonoBehaviour
    {
        [SerializeField] public StudioEventEmitter breakingNewsJingle;

        public void UpdateSound(BulletinNewsEntry entry)
        {
            Debug.Log("Jingle played for entry " + entry.name);
            if (entry.IsBreakingNews && this.breakingNewsJingle)
            {
                if (!this.breakingNewsJingle.IsPlaying())
                    this.breakingNewsJingle.Play();
            }
            else if (this.breakingNewsJingle && breakingNewsJingle.IsPlaying())
                this.breakingNewsJingle.Stop();
        }
    }
}
