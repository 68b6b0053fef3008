/*
 * Shows the bulletin headline with DOTween. UpdateHeadline picks the breaking or normal layout,
 * writes the texts and sizes, and starts a fresh sequence; Hide blanks the texts and sets the
 * group's alpha to 0. Awake records the headline size and the report-bar scale first, and both
 * layouts restore from these defaults.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Code.UI.BulletinNews
{
    public class BulletinHeadlineAnimator : MonoBehaviour
    {
        [SerializeField] public TextMeshProUGUI mainNewsText;
        [SerializeField] public TextMeshProUGUI reportTypeText;
        [SerializeField] public CanvasGroup textCanvasGroup;
        [SerializeField] public RectTransform mainNewsRect;
        [SerializeField] public Transform reportNewsTrans;

        public Sequence sequence;

        public Vector2 defaultHeadlineDelta;
        public Vector3 defaultReportScale;

        public void Awake()
        {
            this.defaultHeadlineDelta = this.mainNewsRect.sizeDelta;
            this.defaultReportScale = this.reportNewsTrans.transform.localScale;
            this.Hide();
        }

        public void Hide()
        {
            this.textCanvasGroup.alpha = 0;
            this.reportTypeText.text = "";
            this.mainNewsText.text = "";
        }

        public void UpdateHeadline(BulletinNewsEntry entry)
        {
            if (entry.IsBreakingNews)
                this.AnimateBreakingNews(entry);
            else
                this.AnimateNormalNews(entry);
        }

        public void AnimateBreakingNews(BulletinNewsEntry entry)
        {
            Debug.Log("UpdateHeadline entry.Headline " + entry.Headline);

            this.mainNewsText.text = entry.Headline;
            this.reportTypeText.text = "BREAKING NEWS";

            var rt = this.reportTypeText.transform as RectTransform;
            var reportRect = rt.rect;

            // Shrinks the headline's y size by the report label's height so that both fit; a
            // default of (1600, 200) with a 50-high label gives (1600, 150).
            this.mainNewsRect.sizeDelta =
                this.defaultHeadlineDelta - new Vector2(0, reportRect.size.y);

            // Each call completes and kills the previous sequence before replacing it.
            this.sequence?.Kill(true);
            // Normal news leaves the bar at zero width, so breaking news restores it before
            // animating.
            this.reportNewsTrans.transform.localScale = this.defaultReportScale;
            this.sequence = DOTween.Sequence();
            this.sequence.Append(this.textCanvasGroup.DOFade(1, 0.5f));
            // From() starts the headline at anchor x 1920 and slides it to its current position
            // while the text fades in.
            this.sequence.Join(this.mainNewsRect.DOAnchorPos(new Vector2(1920, 0), 0.5f).From());
            if (Application.isPlaying)
                this.sequence.Play();
        }

        public void AnimateNormalNews(BulletinNewsEntry entry)
        {
            this.mainNewsText.text = entry.Headline;
            this.reportTypeText.text = "";
            this.mainNewsRect.sizeDelta = this.defaultHeadlineDelta;
            // The bar is set to zero width, and From() then tweens it from its default width back
            // to zero, so the bar collapses after the fade.
            this.reportNewsTrans.transform.localScale = new Vector3(0, 1, 1);

            this.sequence?.Kill(true);
            this.sequence = DOTween.Sequence();
            this.sequence.Append(this.textCanvasGroup.DOFade(1, 0.5f));
            this.sequence.Append(this.reportNewsTrans.DOScaleX(this.defaultReportScale.x, 0.5f).From());
            if (Application.isPlaying)
                this.sequence.Play();
        }
    }
}
