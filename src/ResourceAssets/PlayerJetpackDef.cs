/*
 * Jetpack cosmetic definition with its visuals controller and the position and Euler rotation
 * offsets used for previews.
 */
using System;
using UnityEngine;

namespace ResourceAssets
{
    [Serializable]
    public partial class PlayerJetpackDef : CosmeticsResourceAssetDef<JetpackItem>
    {
        public JetpackVisualsController JetpackVisuals;
        public Vector3 JetpackPreviewPositionOffset;
        public Vector3 JetpackPreviewEulerRotationOffset;
    }
}
