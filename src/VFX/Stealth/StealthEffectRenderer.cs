using SYSALIN.Space;
using UnityEngine;

namespace VFX.Stealth
{
    /// <summary>
    /// Manages renderers that either change their surface shading or get hidden by stealth
    /// </summary>
    [DisallowMultipleComponent]
    public class StealthEffectRenderer : MonoBehaviour
    {
        /// <summary>
        /// Material slots that take the stealth shading.
        /// </summary>
        public int[] _stealthMaterialIndexes;
        
        public MeshRenderer _renderer;

        public DestroyableComponent _destroyableComponent;

        public OrbitObjectStealthEffect _stealthController;
        
        /// <summary>
        /// Also runs when the component is added or reset in the editor, filling the references
        /// from this object and its parents.
        /// </summary>
        public void Reset()
        {
            _renderer = gameObject.GetComponent<MeshRenderer>();

            _destroyableComponent = gameObject.GetComponentInParent<DestroyableComponent>();

            _stealthController = gameObject.GetComponentInParent<OrbitObjectStealthEffect>();
        }

        public void Awake()
        {
            _renderer = GetComponent<MeshRenderer>();

            Reset();
        }

        public void SubscribeToStealthEffect()
        {
        }
        
        public void OnSubComponentKilled(DestroyableComponent destroyableComponent)
        {
        }

        public void OnSubComponentHit()
        {
        }

        public void UpdateStealthEffect(float value)
        {
            // Writes to this renderer's property block, so other renderers that use this material
            // keep their own dissolve value.
            var block = new MaterialPropertyBlock();
            _renderer.GetPropertyBlock(block);
            block.SetFloat("_dissolveThreshold", value);
            _renderer.SetPropertyBlock(block);
        }

    }
}
