/*
 * A context info asset that adds a reference to a preview prefab. The constructor ignores its
 * argument.
 */
using DG.Tweening;
using Sirenix.Serialization;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

namespace Client.Player.Interactions {
    [CreateAssetMenu(menuName = "CG/ContextInfo/Preview Context Info")]
    public partial class PreviewContextInfo : ContextInfo
    {
        [SerializeField]
        public GameObject previewPrefab;

        /// <summary>
        /// Read-only access to the serialized previewPrefab.
        /// </summary>
        public GameObject PreviewPrefab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.previewPrefab;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreviewContextInfo(ContextInfo c)
        {

        }
    }
}
