namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        public sealed partial class ObjectIdentity
        {
            /// <summary>
            /// The object as an observer; false (with no observer) while it is in no sector, so
            /// nobody can see it.
            /// </summary>
            public bool TryGetObserverIdentity(out ObserverIdentity observer)
            {
                if (_object == null || _object.Sector == null)
                {
                    observer = null;
                    return false;
                }
                observer = new ObserverIdentity(_object);
                return true;
            }
        }
    }
}
