/*
 * Holds one built environment: its root game object, the sector object parent nested under that
 * root, the sun transform, and the sector and theme it came from.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace SYSALIN.Galaxy.Orbits
{
    public class EnvironmentHandle
    {
        /// <summary>
        /// A single shared instance with every field null. Everything that defaults to it holds
        /// this same object, so writing its fields changes it for all of them.
        /// </summary>
        public static readonly EnvironmentHandle Null = new EnvironmentHandle() {
            Sector            = null,
            SunTransform      = null,
            SourceTheme       = null,
            SectorObjectParent = null,
            _parentParent      = null,
        };

        public Transform SunTransform = null;

        public GameObject SectorObjectParent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _sectorObjectParent; 

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A non-null value is reparented under _parentParent, so the root has to be
                // assigned first; assigning null only clears the field.
                _sectorObjectParent = value;
                if (value != null)
                    value.transform.SetParent(_parentParent.transform);
            }
        }

        public GameSessionSector Sector = null;
        public EnvironmentTheme SourceTheme = null;
        public GameObject _sectorObjectParent = null;
        public GameObject _parentParent = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameObject GetGameObject()
        {
            return _parentParent;
        }
    }
}
