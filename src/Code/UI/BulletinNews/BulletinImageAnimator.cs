using System;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Code.UI.BulletinNews
{
    [ExecuteInEditMode]
    public class BulletinImageAnimator : MonoBehaviour
    {
        [SerializeField] public Image newsImage;

        [SerializeField] public float maxHorizontal;
        [SerializeField] public float maxVertical;
        [SerializeField] public float maxZoom;

        [SerializeField] public float voiceDurationMultiplier = 0.9f;

        public Tweener _tween;
        public Vector3 _defaultLocalScale;
        public Vector3 _defaultLocalPos;

        public bool _isInitialized;
        public GameObject _parent;

        public void Awake()
        {
            this.Initialize();
        }

        public void Initialize()
        {
            if (this.newsImage.transform.parent && this.newsImage.transform.parent.parent &&
                this.newsImage.transform.parent.parent.name == "NewsSpriteZoomContainer")
            {
                this._parent = this.newsImage.transform.parent.parent.gameObject;
                this._isInitialized = true;
            }
        }

        public void UpdateImage(BulletinNewsEntry entry)
        {
            if (!_isInitialized)
                Initialize();

            #if UNITY_EDITOR

            if (this.newsImage && this.newsImage.gameObject.scene.name == null)
            {
                Debug.Log("Clear because not in scene");
                return;
            }

            #endif

            var image = entry.NewsSprite;
            this.newsImage.transform.localScale = Vector3.one;
            this.newsImage.transform.localPosition = Vector3.zero;

            this.newsImage.sprite = image;
            this.newsImage.enabled = image;
            this._parent.transform.localPosition = Vector3.zero;
            this._parent.transform.localRotation = Quaternion.identity;

            if (image && entry.AnimateType != BulletinNewsEntry.AnimationType.None)
            {
                var centerPos = Vector3.zero;
                switch (entry.AnimateType)
                {
                    case BulletinNewsEntry.AnimationType.Zoom:
                        this._parent.transform.localPosition = centerPos;
                        this._parent.transform.localScale = Vector3.one * 0.9f;
                        this.newsImage.transform.localPosition = centerPos;
                        this.newsImage.transform.localScale = Vector3.one * 1.1f;
                        break;

                    case BulletinNewsEntry.AnimationType.ToLeft:
                        this._parent.transform.localPosition = centerPos;
                        this._parent.transform.localScale = Vector3.one * this.maxZoom;
                        this.newsImage.transform.localPosition = centerPos;
                        this.newsImage.transform.localScale = Vector3.one;
                        break;

                    case BulletinNewsEntry.AnimationType.ToRight:
                        this._parent.transform.localPosition = centerPos;
                        this._parent.transform.localScale = Vector3.one * this.maxZoom;
                        this.newsImage.transform.localPosition = centerPos;
                        this.newsImage.transform.localScale = Vector3.one;
                        break;

                    case BulletinNewsEntry.AnimationType.Upwards:
                        this._parent.transform.localPosition = centerPos;
                        this._parent.transform.localScale = Vector3.one * this.maxZoom;
                        this.newsImage.transform.localPosition = centerPos;
                        this.newsImage.transform.localScale = Vector3.one;
                        break;

                    case BulletinNewsEntry.AnimationType.Downwards:
                        this._parent.transform.localPosition = centerPos;
                        this._parent.transform.localScale = Vector3.one * this.maxZoom;
                        this.newsImage.transform.localPosition = centerPos;
                        this.newsImage.transform.localScale = Vector3.one;
                        break;
                }
            }
        }
    }
}
