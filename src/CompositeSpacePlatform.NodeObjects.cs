using System.Collections.Generic;
using SYSALIN.Space;

/// <summary>
/// CompositeSpacePlatform's nodes as orbit objects: each node position with the orbit object the
/// node carries.
/// </summary>
public partial class CompositeSpacePlatform
{
    public Dictionary<uint, OrbitObject> Nodes
    {
        get
        {
            var objects = new Dictionary<uint, OrbitObject>();
            if (nodes == null)
            {
                return objects;
            }

            foreach (KeyValuePair<uint, CompositeSpacePlatformNode> pair in nodes)
            {
                OrbitObject orbitObject = pair.Value != null ? pair.Value.GetComponentInChildren<OrbitObject>(true) : null;
                if (orbitObject != null)
                {
                    objects[pair.Key] = orbitObject;
                }
            }

            return objects;
        }
    }
}
