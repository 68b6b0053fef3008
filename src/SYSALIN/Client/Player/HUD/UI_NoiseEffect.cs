/*
 * Drives a noise overlay. SetNoiseAmount sets both the canvas group's alpha and the scroll rate,
 * and Update scrolls the interlace rectangle upward while it is active.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace SYSALIN.Client.Player.HUD
{
    public class UI_NoiseEffect : MonoBehaviour
    {
        [SerializeField]
        public RectTransform interlaceRec;
        [SerializeField]
        public float interlaceSpeed;

        [SerializeField]
        public CanvasGroup canvasGroup;

        public float _intensity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNoiseAmount(float value)
        {
            _intensity = value;
            canvasGroup.alpha = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (interlaceRec.gameObject.activeInHierarchy)
            {
                // Moves by interlaceSpeed × intensity each frame. Once y passes 30, the whole
                // position, x and z included, is set to zero. Example: speed 2 at intensity 0.5
                // moves 1 unit per frame and wraps after 31 frames.
                interlaceRec.position += new Vector3(0, interlaceSpeed * _intensity, 0);
                if (interlaceRec.position.y > 30f)
                    interlaceRec.position = Vector3.zero;
            }
        }
    }
}
