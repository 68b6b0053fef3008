/*
 * On Awake, instantiates each in-world HUD canvas prefab as a child and keeps the instances in
 * screens in prefab order. When this container is destroyed, it destroys the instances that still
 * exist.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

namespace SYSALIN.Client.Player.HUD
{
    public class HUD_InWorldHudContainer : MonoBehaviour
    {
        [SerializeField]
        public Canvas[] inWorldHudPrefabs;
        public Canvas[] screens;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            var parentTransform = transform;
            screens = inWorldHudPrefabs
                .Select(row => Instantiate(row, parentTransform))
                .ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            screens.ToList()
                .ForEach(row =>
                {
                    // Instances already destroyed elsewhere test false and are skipped.
                    if (row)
                    {
                        Destroy(row.gameObject);
                    }
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Canvas FindEnabledScreen(Canvas c)
        {
            // Returns c only when it is one of the instances created here and its own GameObject
            // is active. A prefab reference or an inactive screen gives null.
            return screens
                .Where((row, idx) => row == c)
                .FirstOrDefault(row => row.gameObject.activeSelf);
        }
    }
}
