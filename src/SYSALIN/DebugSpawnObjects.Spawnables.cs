using System;

namespace SYSALIN
{
    public partial class DebugSpawnObjects
    {
        public partial class Spawnables
        {
            /// <summary>
            /// An entry spawned by its file name or id text; the id is read from the text when it
            /// is a number.
            /// </summary>
            public Spawnables(string name, string filename, bool isLocked, Type objectType)
            {
                this.name = name ?? string.Empty;
                this.filename = filename ?? string.Empty;
                IsLocked = isLocked;
                _objectType = objectType;
                _guidUnion = long.TryParse(filename, out long id) ? new GUIDUnion(id) : GUIDUnion.Empty;
            }
        }

        /// <summary>A custom spawnable, spawned by its file name.</summary>
        public class SpawnableLink
        {
        }

        /// <summary>A sector's origin, imported with its rotation.</summary>
        public class ImportRotation
        {
        }

        /// <summary>An orbital object, spawned by its id.</summary>
        public class SpaceObject
        {
        }

        /// <summary>A composite weapon, listed without its file name.</summary>
        public class CompositeWeaponAsset
        {
        }
    }
}
