/*
 * Each frame, in edit mode as well as play mode, sets "_LightDirection" on mMaterial to the
 * opposite of this object's forward axis, so rotating the object steers the shading. Start also
 * finds three scene objects by exact name and points each one's
 * SetCelestialLightDirectionToMaterial at that object's own renderer. Start throws if any of those
 * objects, renderers or components is missing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetLightDirectionToMaterial : MonoBehaviour
{
    public Material mMaterial;
    public void Start()
    {
        GameObject SA_Planet_Dynamic = GameObject.Find("SA_Planet_Dynamic");
        Renderer renderer = SA_Planet_Dynamic.GetComponent<Renderer>();
        SetCelestialLightDirectionToMaterial set = renderer.GetComponent<SetCelestialLightDirectionToMaterial>();
        set._renderer = renderer;

        GameObject SA_Planet_Dynamic_Clounds = GameObject.Find("SA_Planet_Dynamic_Clounds");
        Renderer renderer1 = SA_Planet_Dynamic_Clounds.GetComponent<Renderer>();
        SetCelestialLightDirectionToMaterial set1 = renderer1.GetComponent<SetCelestialLightDirectionToMaterial>();
        set1._renderer = renderer1;

        GameObject SA_Asteroid_Dynamic = GameObject.Find("SA_Asteroid_Dynamic");
        Renderer renderer2 = SA_Asteroid_Dynamic.GetComponent<Renderer>();
        SetCelestialLightDirectionToMaterial set2 = renderer2.GetComponent<SetCelestialLightDirectionToMaterial>();
        set2._renderer = renderer2;
    }
    void Update()
    {
        UpdateMaterial();
    }

    /// <summary>
    /// Replaces the referenced material with a copy on this object's renderer. After this, updates
    /// reach only the copy, and other renderers keep using the original.
    /// </summary>
    public void InitMaterial()
    {
        var copyMat = new Material(mMaterial);
        GetComponent<Renderer>().sharedMaterial = copyMat;
        mMaterial = copyMat;
    }

    public void UpdateMaterial()
    {
        if(mMaterial != null)
        {
            // Negating forward gives the direction opposite to where this object faces.
            mMaterial.SetVector("_LightDirection", -transform.forward.normalized);
        }
    }
}
