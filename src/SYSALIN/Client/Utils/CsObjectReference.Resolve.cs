using System.Collections.Generic;
using System.Linq;
using Gameplay.Tags;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client.Utils
{
    public partial class CsObjectReference
    {
        /// <summary>
        /// Whether the live object fits the reference: any object, one made from the named prefab,
        /// one of the named type, one carrying the tag, or one of the faction.
        /// </summary>
        public bool Matches(AbstractCloneStarObject candidate)
        {
            if (candidate == null)
            {
                return false;
            }
            switch (compareMethod)
            {
                case Comparison.Any:
                    return true;
                case Comparison.Prefab:
                    return IsInstanceOf(candidate);
                case Comparison.Type:
                    return type != null && type.TypeMatch(candidate.GetType());
                case Comparison.Tag:
                    return csTag != null && candidate is ITaggable taggable && taggable.CsTags != null && taggable.CsTags.Contains(csTag);
                case Comparison.Faction:
                    return candidate is OrbitObject orbitObject && orbitObject.Faction == faction;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Every live object in the scene that fits the reference and passes its filter.
        /// </summary>
        public IEnumerable<AbstractCloneStarObject> GetAllReferences()
        {
            return UnityEngine.Object.FindObjectsOfType<AbstractCloneStarObject>()
                .Where(candidate => Matches(candidate) && (!(candidate is OrbitObject orbitObject) || PassesFilter(orbitObject)));
        }

        /// <summary>
        /// The orbit objects that fit the reference. The scenario context is not needed to find
        /// them; inactive objects are skipped unless asked for.
        /// </summary>
        public IEnumerable<OrbitObject> GetIdentifiers(object context, bool includeInactive = false)
        {
            return GetAllReferences().OfType<OrbitObject>()
                .Where(orbitObject => includeInactive || orbitObject.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// The first orbit object that fits the reference; null when none does.
        /// </summary>
        public OrbitObject GetFirst(object context, bool includeInactive = false)
        {
            return GetIdentifiers(context, includeInactive).FirstOrDefault();
        }

        /// <summary>
        /// The first fitting object's T: its game object, or the component of type T on it.
        /// </summary>
        public T GetObject<T>(object context = null) where T : class
        {
            foreach (AbstractCloneStarObject candidate in GetAllReferences())
            {
                if (typeof(T) == typeof(GameObject))
                {
                    return candidate.gameObject as T;
                }
                if (candidate is T found)
                {
                    return found;
                }
                T component = candidate.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetActual<T>() where T : class => GetObject<T>();

        public T GetFirstAsInterface<T>(object context = null) where T : class => GetObject<T>(context);

        /// <summary>
        /// The first fitting object's module, and its fabricator when it is one.
        /// </summary>
        public SYSALIN.Ship.Modules.CellModule cellModule => GetObject<SYSALIN.Ship.Modules.CellModule>();

        public SYSALIN.Ship.Modules.FabricatorModule asFabricator => GetObject<SYSALIN.Ship.Modules.FabricatorModule>();

        public T GetValue<T>() where T : class => GetObject<T>();

        /// <summary>
        /// The game object of the first fitting object; null when none fits.
        /// </summary>
        public GameObject gameObject => GetObject<GameObject>();

        public T GetComponentInChildren<T>()
        {
            GameObject first = gameObject;
            return first != null ? first.GetComponentInChildren<T>() : default;
        }

        /// <summary>
        /// The T components on and under every fitting object; with a tag, only those whose game
        /// object carries that tag.
        /// </summary>
        public List<T> GameObjectsWithTag<T>(string tag = null)
        {
            var found = new List<T>();
            foreach (AbstractCloneStarObject candidate in GetAllReferences())
            {
                foreach (T component in candidate.GetComponentsInChildren<T>(true))
                {
                    if (string.IsNullOrEmpty(tag) || (component is Component c && c.gameObject.CompareTag(tag)))
                    {
                        found.Add(component);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// The name of the tag the reference compares by; null without one.
        /// </summary>
        public string Tag => csTag != null ? csTag.Name : null;
    }
}
