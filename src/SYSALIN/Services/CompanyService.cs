using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The company and faction the player plays for, as set when the game starts.
    /// </summary>
    public class CompanyService
    {
        public static CompanyService Get { get; } = new CompanyService();

        public ScriptableObject CompanyAsset { get; set; }
        public ScriptableObject FactionAsset { get; set; }
    }
}
