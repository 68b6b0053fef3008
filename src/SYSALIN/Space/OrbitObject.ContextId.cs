namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The object's network view id as the classifiers carry it.
        /// </summary>
        public SYSALIN.Game.Scenarios.Classifier.ContextObjectId m_id => new SYSALIN.Game.Scenarios.Classifier.ContextObjectId(GetViewID());

        public sealed partial class ObjectIdentity
        {
            /// <summary>
            /// The network view id of the ship (or object) this identity is of.
            /// </summary>
            public int ShipID => _object.GetViewID();
        }
    }
}
