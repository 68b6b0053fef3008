using SYSALIN.Ship.Scanning;
using SYSALIN.Space;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The marker's element, its teardown when its object is destroyed, and the checks it makes
    /// while setting itself up.
    /// </summary>
    public partial class OrbitObjectMarker
    {
        public OrbitObjectMarkerVE _ve;

        /// <summary>
        /// The marker's data: the marker itself.
        /// </summary>
        public ObjectMarkerData Data => this;

        /// <summary>
        /// The element showing this marker, made on first use.
        /// </summary>
        public OrbitObjectMarkerVE Ve
        {
            get
            {
                if (_ve == null)
                    _ve = new OrbitObjectMarkerVE { Marker = this };
                return _ve;
            }
        }

        /// <summary>
        /// Called when the marked object is destroyed.
        /// </summary>
        public void Dispose(OrbitObject destroyed)
        {
            Dispose();
        }

        /// <summary>
        /// True when the object's marker override fixes the marker type.
        /// </summary>
        public bool OverridesSet()
        {
            return AssociatedOrbitObject != null
                && AssociatedOrbitObject.TryGetComponent(out ObjectMarkerOverride markerOverride)
                && markerOverride._override;
        }

        /// <summary>
        /// A new scan window may carry the level; it is read again from the scanner.
        /// </summary>
        public void OnScanWindowChange<TWindow>(TWindow window)
        {
            if (scanComponent != null && scanComponent.PlayerHasMeta(ScanFlags.Level, out var experience))
                Level.Value = LevelCalculator.GetLevelByNeededExperience(experience);
        }
    }
}
