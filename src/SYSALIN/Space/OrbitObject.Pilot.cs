using System;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What a HUD marker shows of an object: its name, its icon, and, when a player flies it,
    /// the craft with its pilot, modules and shield.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The id an object carries when it has been given none.
        /// </summary>
        public static readonly ObjectId MaxId = new ObjectId(int.MaxValue);

        /// <summary>
        /// The object's name as players read it.
        /// </summary>
        [SerializeField] public DefaultableLocalizedString objectName;

        /// <summary>
        /// How the object looks on the HUD.
        /// </summary>
        [SerializeField] public ObjectPresentation presentation = new ObjectPresentation();

        /// <summary>
        /// The ship module the object's crew has in focus.
        /// </summary>
        [NonSerialized] public CellModule FocusedModule;

        private ObjectNameText _objectNameText;
        private EventVariable<ObjectPresentation> _object;
        private PilotedCraft _pilotedCraft;

        public ObjectNameText ObjectName => _objectNameText ??= new ObjectNameText(this);

        /// <summary>
        /// How the object looks on the HUD, for markers to follow.
        /// </summary>
        public EventVariable<ObjectPresentation> Object => _object ??= new EventVariable<ObjectPresentation>(presentation);

        /// <summary>
        /// The craft a player flies, when this object is one with a player aboard; null otherwise.
        /// </summary>
        public PilotedCraft spaceCraft
        {
            get
            {
                if (!(this is SpaceCraft craft)) return null;
                if (GetComponentInChildren<SYSALIN.Game.Player.Player>() == null) return null;
                return _pilotedCraft ??= new PilotedCraft(craft);
            }
        }

        /// <summary>
        /// Keeps the module the crew's selection moved to.
        /// </summary>
        public void OnFocusChanged(CellModule module)
        {
            FocusedModule = module;
        }

        /// <summary>
        /// A plain object id.
        /// </summary>
        public readonly struct ObjectId
        {
            public readonly int ID;

            public ObjectId(int id)
            {
                ID = id;
            }
        }

        /// <summary>
        /// The HUD look of an object: the icon of its marker.
        /// </summary>
        [Serializable]
        public class ObjectPresentation
        {
            public Sprite MarkerIcon;
        }

        /// <summary>
        /// An object's name: the localized text when one is set, in the current locale.
        /// </summary>
        public sealed class ObjectNameText
        {
            private readonly OrbitObject _object;

            public ObjectNameText(OrbitObject orbitObject)
            {
                _object = orbitObject;
            }

            /// <summary>
            /// The name's text, or null when none is set.
            /// </summary>
            public string Value
            {
                get
                {
                    var text = _object.objectName;
                    if (text == null) return null;
                    return text.LocalizedStr == null || text.LocalizedStr.IsEmpty ? text.FallBackString : text.GetLocalizedString();
                }
            }

            public bool HasValue()
            {
                return !string.IsNullOrEmpty(Value);
            }

            public bool IsProperlyDefined()
            {
                return HasValue();
            }

            /// <summary>
            /// The name as the current locale writes it.
            /// </summary>
            public LocaleText CurrentLocale => new LocaleText(Value ?? _object.name);
        }

        /// <summary>
        /// A text in one locale.
        /// </summary>
        public readonly struct LocaleText
        {
            public readonly string Output;

            public LocaleText(string output)
            {
                Output = output;
            }
        }

        /// <summary>
        /// A craft with a player aboard: the player who owns it, its module selection and its
        /// shield.
        /// </summary>
        public sealed partial class PilotedCraft
        {
            public PilotedCraft(SpaceCraft craft)
            {
                Craft = craft;
            }

            public SpaceCraft Craft { get; }

            /// <summary>
            /// The player aboard who flies the craft.
            /// </summary>
            public SYSALIN.Game.Player.Player Owner => Craft != null ? Craft.GetComponentInChildren<SYSALIN.Game.Player.Player>() : null;

            public readonly ModuleSet ShipModules = new ModuleSet();

            public SpaceCraft.ShieldEnergyState ShieldEnergy => Craft.ShieldEnergy;
        }

        /// <summary>
        /// A craft's modules as its crew selects them.
        /// </summary>
        public sealed class ModuleSet
        {
            public readonly ModuleSelection Selection = new ModuleSelection();
        }

        /// <summary>
        /// The crew's module selection; raised with the module it moves to.
        /// </summary>
        public sealed partial class ModuleSelection
        {
            public event Action<CellModule> OnAction;
        }
    }
}
