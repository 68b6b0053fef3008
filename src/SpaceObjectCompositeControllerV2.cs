using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Controls a composite space object; root is the composite platform it belongs to (the nearest
    /// one above it when not set).
    /// </summary>
    public class SpaceObjectCompositeControllerV2 : MonoBehaviour
    {
        [SerializeField]
        public CompositeSpacePlatform _root;

        public CompositeSpacePlatform root
        {
            get
            {
                if (_root == null)
                {
                    _root = GetComponentInParent<CompositeSpacePlatform>();
                }

                return _root;
            }
            set => _root = value;
        }
    }
}
