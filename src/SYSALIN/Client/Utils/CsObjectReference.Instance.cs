using SYSALIN.Space;

namespace SYSALIN.Client.Utils
{
    public partial class CsObjectReference
    {
        public CsObjectReference()
        {
        }

        /// <summary>
        /// A reference to the one live object given; a reference to none for no object.
        /// </summary>
        public CsObjectReference(OrbitObject orbitObject)
        {
            if (orbitObject == null)
            {
                compareMethod = Comparison.None;
                return;
            }
            compareMethod = Comparison.Any;
            FilterMethod = candidate => candidate == orbitObject;
        }

        /// <summary>
        /// The live orbit object the reference stands for; null when none is.
        /// </summary>
        public OrbitObject Dereference() => GetObject<OrbitObject>();
    }
}
