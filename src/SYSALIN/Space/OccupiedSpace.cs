namespace SYSALIN.Space
{
    /// <summary>
    /// The space as one occupant sees it: the occupant's properties are registered here with the
    /// handler that acts on their changes, and changes are set through it so every handler runs.
    /// </summary>
    public class OccupiedSpace
    {
        public OccupiedSpace(OrbitObject occupant)
        {
            OccupantEntity = occupant;
        }

        /// <summary>
        /// The object occupying this space, owner of the properties registered here.
        /// </summary>
        public OrbitObject OccupantEntity { get; }

        /// <summary>
        /// The occupant's tag: the name of its space and its id there.
        /// </summary>
        public SpaceTag Tag => OccupantEntity.Tag;

        /// <summary>
        /// The seed of the space, the same on every client: drawn from the space's name and index.
        /// </summary>
        public int Seed
        {
            get
            {
                GameSessionSector sector = OccupantEntity.Sector;
                int seed = SpaceTag.StableHash(Tag.SpaceName);
                return sector != null ? seed ^ (sector.SectorIndex * 486187739) : seed;
            }
        }

        /// <summary>
        /// Registers the property; onChange gets the old and the new value of each change and
        /// answers whether the change is taken.
        /// </summary>
        public void RegisterChangeResponsiveProperty<T>(ChangeResponsive<T> property, System.Func<T, T, bool> onChange)
            where T : System.IComparable
        {
            if (property == null)
            {
                return;
            }

            property.Occupant ??= OccupantEntity;

            property.Register(onChange);
        }

        /// <summary>
        /// A bool property is sent as 1 or 0.
        /// </summary>
        public void SetPropertyChange(ChangeResponsiveBool property, byte value) => Change(property, value != 0);

        public void SetPropertyChange(ChangeResponsiveByte property, byte value) => Change(property, value);

        private static void Change<T>(ChangeResponsive<T> property, T value) where T : System.IComparable
        {
            if (property == null || Equals(property.currentValue, value))
            {
                return;
            }

            property.Set(value);
        }
    }
}
