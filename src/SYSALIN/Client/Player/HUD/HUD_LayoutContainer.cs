/*
 * Singleton-style holder for the HUD layout. Awake publishes the instance through a static field,
 * EnableHud shows or hides the whole HUD by toggling its GameObject, and InstantiateHudElements
 * adds one copy of each element prefab under it.
 */
using SYSALIN.Space;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    public class HUD_LayoutContainer : MonoBehaviour
    {
        public static HUD_LayoutContainer _instance;

        public static HUD_LayoutContainer Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _instance;
        }

        /// <summary>
        /// Both accessors dereference Instance, so an Awake must have run first. The getter reads
        /// activeInHierarchy, so it can stay false after being set to true while a parent is
        /// inactive.
        /// </summary>
        public static bool EnableHud
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Instance.gameObject.activeInHierarchy;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value)
                {
                    Instance.gameObject.SetActive(true);
                    return;
                }

                Instance.gameObject.SetActive(false);
            }
        }

        [SerializeField]
        public RectTransform[] hudElementPrefabs;

        public EditorButton InstantiateButton;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // If several containers exist, the most recent Awake wins.
            _instance = this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InstantiateHudElements()
        {
            var parentTransform = transform;
            // Each call adds a full new set of elements, and earlier copies are not removed.
            foreach (var element in hudElementPrefabs)
            {
                Instantiate(element, parentTransform);
            }
        }
    }
}
