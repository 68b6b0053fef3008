using ResourceAssets;

namespace SYSALIN.Client.Utils
{
    public partial class CsObjectReference
    {
        /// <summary>
        /// The id of the object the reference names; setting it makes the reference name the
        /// object with that id.
        /// </summary>
        public int Id
        {
            get => orbitObjectRef != null ? orbitObjectRef.guid.Instance : 0;
            set
            {
                orbitObjectRef ??= new CloneStarObjectRef();
                orbitObjectRef.guid = new GUIDUnion(value);
            }
        }
    }
}
