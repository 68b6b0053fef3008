/*
 * In Start, pushes a radius and a mesh into named properties of a VFX graph, once. The radius
 * comes from Initialize or the inspector. When automatic retrieval is on, it comes instead from an
 * OrbitObject on the parent or grandparent.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.VFX;

public class OrbitObjectVFXPropertyBinder : MonoBehaviour
{
    public VisualEffect VisualEffect;
    public bool AutomaticallyRetrieveOrbitObjectProperties = false;
    public List <string> RadiusProperties;
    public List <string> MeshProperties;
    public float radius;
    public Mesh mesh;

    public void Initialize(float radius)
    {
        this.radius = radius;
    }

    // Start is called before the first frame update
    public void Start()
    {
        if (AutomaticallyRetrieveOrbitObjectProperties == true)
        {
            OrbitObject parentOrbitObject;
            if (!transform.parent.TryGetComponent<OrbitObject>(out parentOrbitObject))
            {
                if (!transform.parent.parent.TryGetComponent(out parentOrbitObject))
                {
                    // This logs an error but carries on, so the radius keeps its previous value.
                    Debug.LogError("No orbit object Found in transforms for OrbitObjectVFX!");
                }
            }

            if (parentOrbitObject is OrbitObject orbitObj)
            {
                // RadiusKilometers is converted to meters, so 6.5 gives 6500.
                radius = orbitObj.RadiusKilometers * 1000;
            }
                
        }
        
        foreach (var prop in RadiusProperties)
        {
            VisualEffect.SetFloat(prop, radius);
        }

        foreach (var prop in MeshProperties)
        {
            VisualEffect.SetMesh(prop, mesh);
        }

    }

}
