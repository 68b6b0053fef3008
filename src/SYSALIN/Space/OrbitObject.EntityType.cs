namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The kind of entity the object is; null until its spawner sets one.
        /// </summary>
        [System.NonSerialized] public CsEntityType EntityType;
    }
}
