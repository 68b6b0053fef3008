using Opsive.UltimateCharacterController.Traits;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Changes a character's attributes by name, through the attribute manager beside it.
    /// </summary>
    public class AttributeController : MonoBehaviour
    {
        /// <summary>
        /// Adds the amount to the named attribute; the attribute keeps its own limits. A name the
        /// character lacks changes nothing.
        /// </summary>
        public void AddAttributeAmount(string attributeName, float amount)
        {
            AttributeManager manager = GetComponent<AttributeManager>();
            Attribute attribute = manager != null ? manager.GetAttribute(attributeName) : null;
            if (attribute != null)
            {
                attribute.Value = Mathf.Clamp(attribute.Value + amount, attribute.MinValue, attribute.MaxValue);
            }
        }
    }
}
