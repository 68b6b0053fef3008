using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// The procedurally placed resources: their namespaces (a count per resource), set up once.
    /// </summary>
    public class PCGResourceService
    {
        public static PCGResourceService Get { get; } = new PCGResourceService();

        public IReadOnlyDictionary<string, int> Namespaces { get; private set; }

        /// <summary>
        /// Takes the counts as the resource namespaces; false when they are set up already.
        /// </summary>
        public bool Try_initNamespaces(Dictionary<string, int> counts)
        {
            if (Namespaces != null || counts == null)
                return false;
            Namespaces = new Dictionary<string, int>(counts);
            return true;
        }
    }
}
