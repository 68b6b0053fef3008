using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// The spectral class of a star.
    /// </summary>
    public enum StarClass
    {
        O,
        B,
        A,
        F,
        G,
        K,
        M,
    }

    /// <summary>
    /// Keeps a sun's star class and colour; its lights take that colour.
    /// </summary>
    public class StarController : MonoBehaviour
    {
        public StarClass StarType;
        public Color StarColor = Color.white;

        public void SetStarType(StarClass starClass)
        {
            StarType = starClass;
        }

        public void SetStarColor(Color color)
        {
            StarColor = color;
        }

        /// <summary>
        /// Gives every light of the sun the star's colour again.
        /// </summary>
        public void ResetColor()
        {
            foreach (var light in GetComponentsInChildren<Light>(true))
            {
                light.color = StarColor;
            }
        }
    }

    /// <summary>
    /// Sizes shared by the bodies drawn in a sector's sky.
    /// </summary>
    public static class AstralObject
    {
        /// <summary>
        /// The scale a sun is drawn at: its prefab's own size.
        /// </summary>
        public const float DRAW_SIZE = 1f;
    }
}
