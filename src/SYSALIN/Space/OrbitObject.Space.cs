namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        private OccupiedSpace _space;

        /// <summary>
        /// This object's place in its space: the properties it shares there.
        /// </summary>
        public OccupiedSpace Space => _space ??= new OccupiedSpace(this);
    }
}
