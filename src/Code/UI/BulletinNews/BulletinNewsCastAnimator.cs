/*
 * Shows the news caster image for an entry and makes it blink for breaking news. UpdateCast
 * toggles the cast group, sets the lightness of the caster material, and starts or stops the
 * blink. Update then switches the image between offColor and white while blinking, and leaves an
 * idle caster in offColor.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI.BulletinNews
{
    public class BulletinNewsCastAnimator : MonoBehaviour
    {
        [SerializeField] public GameObject castGroup;
        [SerializeField] public Image newsCaster;
        [SerializeField] public Color offColor;
        [SerializeField] public Vector2 minMaxOn;
        [SerializeField] public Vector2 minMaxOff;

        public bool _isSpeaking;
        public bool _isOffColor;
        public float _timeStamp;

        public void Awake()
        {
        }

        public void UpdateCast(BulletinNewsEntry entry)
        {
            // Unity's object-to-bool conversion hides the group for a null or destroyed entry.
            this.castGroup.SetActive(entry);
            if (entry)
            {
                Debug.Log($"[BulletinRewindController] I am trying to update DIM ICON material value with {entry.name}");
                if (this.newsCaster.material)
                {
                    // Reads enabled before it is set to true below, so a caster that was disabled
                    // gets (0, 0) on this call; a headline of exactly "Offline" also gets (0, 0).
                    var lightness = this.newsCaster.enabled
                        ? entry.Headline.Equals("Offline")
                            ? new Vector2(0.0f, 0.0f)
                            : new Vector2(1f, 1f)
                        : new Vector2(0.0f, 0.0f);
                    Debug.Log($"[BulletinRewindController] I just updated DIM ICON material value with {lightness} and its enabled bool is: {newsCaster.enabled}");
                    this.newsCaster.material.SetVector("_LightnessValueIn", lightness);
                }

                Debug.Log("[BulletinRewindController] Apply Animation mode: " + entry.AnimateType);
                if (entry.IsBreakingNews)
                {
                    this.newsCaster.enabled = true;
                    this.StartBlink();
                }
                else
                {
                    this.newsCaster.enabled = true;
                    this.StopBlink();
                }
            }
            else
            {
                Debug.Log($"[BulletinRewindController] I am trying to update DIM ICON material value with 0,0, the sprite should be off");
                if (this.newsCaster.material)
                    this.newsCaster.material.SetVector("_LightnessValueIn", new Vector2(0.0f, 0.0f));
            }
        }

        public void StartBlink()
        {
            this._isSpeaking = true;
            this._isOffColor = false;
        }

        public void StopBlink()
        {
            this._isSpeaking = false;
            this._isOffColor = false;
        }

        public void Update()
        {
            if (this._isSpeaking)
            {
                var elapsed = Time.time - this._timeStamp;
                var x = this.minMaxOn.x;
                var y = this.minMaxOn.y;
                // Fraction of the current on/off cycle, whose length is x + y. With minMaxOn (0.2,
                // 0.3) the cycle is 0.5 s. At 0.6 s elapsed the phase is 0.2, which is below 0.4,
                // so offColor shows; at 0.85 s the phase is 0.7, so white shows.
                var phase = elapsed % (x + y) / (x + y);

                // The _isOffColor flag limits color writes to the moment of each switch instead of
                // every frame.
                if (!this._isOffColor && phase < x / (x + y))
                {
                    this._isOffColor = true;
                    this.newsCaster.color = this.offColor;
                }
                else if (this._isOffColor && phase >= x / (x + y))
                {
                    this._isOffColor = false;
                    this.newsCaster.color = Color.white;
                }
            }
            else
            {
                // An idle caster is recolored once: a white image gets offColor, after which this
                // check returns early on later frames.
                if (this._isOffColor || this.newsCaster.color != Color.white)
                    return;
                this._isOffColor = false;
                this.newsCaster.color = this.offColor;
            }
        }
    }
}
