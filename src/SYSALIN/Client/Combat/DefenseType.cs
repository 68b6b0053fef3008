using SYSALIN.Ship.Modules;
using Gameplay.Damage;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Client.Combat
{
    /// <summary>
    /// The damage dealt, together with its damage type and the defense type it meets.
    /// </summary>
    public struct Damage
    {
        public float amountDealt;
        public DamageType type;
        public DefenseType DefenseType;
        public Damage(float amountDealt, DamageType type, DefenseType defenseType)
        {
            this.amountDealt = amountDealt;
            this.type = type;
            DefenseType = defenseType;
        }
    }
    
    /// <summary>
    /// A designer-authored defense category with an icon, a name, a description and a colour used
    /// for gizmos.
    /// </summary>
    [CreateAssetMenu(fileName = "DefenseType", menuName = "ScriptableObjects/DefenseType")]
    public class DefenseType : SerializedScriptableObject
    {
        // name as shown on title
        [SerializeField] public Texture2D Icon;
        public string Name;

        // ex: Bussard Collector Defense Power cells are better for enemies without shields
        public string Description;
        private static DefenseType none;
        /// <summary>No defense: what a hit that is not this client's meets, made on first use.</summary>
        public static DefenseType None => none != null ? none : (none = CreateNamed("None"));
        private static DefenseType shield;
        /// <summary>The shield defense, made on first use.</summary>
        public static DefenseType Shield => shield != null ? shield : (shield = CreateNamed("Shield"));
        private static DefenseType CreateNamed(string defenseName)
        {
            var type = CreateInstance<DefenseType>();
            type.name = defenseName;
            type.Name = defenseName;
            return type;
        }

        // To help with visualizing damage type
        [FormerlySerializedAs("DefenseColor")] public Color DefenseColor_GizmoTools;

        public void Initialize()
        {
        }
        
        public void Reset()
        {
        }
        
        /// <summary>
        /// Runs the empty Initialize when Unity validates the asset in the editor.
        /// </summary>
        public void OnValidate()
        {
            Initialize();
        }
    }
}
