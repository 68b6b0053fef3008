/*
 * Finds the full-screen custom pass named Adjust By Layer in a child CustomPassVolume. In Awake,
 * it writes the configured exponent and saturation floats into that pass's material once.
 */
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;


public class NukeFullScreenAnimatorProxy : MonoBehaviour
{
    [SerializeField] public CustomPassVolume customPassVol;
    [SerializeField] public Material fullScreenPassMaterial;
    [SerializeField] public FullScreenCustomPass fullScrPass;
    [SerializeField] public string exponentParamName;
    [SerializeField] public float exponentValue;
    [SerializeField] public string saturationParamName;
    [SerializeField] public float saturationValue;

    public void Awake()
    {
        if (customPassVol == null) customPassVol = gameObject.GetComponentInChildren<CustomPassVolume>();
        customPassVol.customPasses.ForEach(pass =>
        {
            if (pass.name == "Adjust By Layer")
            {
                if (pass is FullScreenCustomPass fullScrPass)
                {
                    // If several passes share the name, the last match wins. If none match, the
                    // pass and material assigned in the inspector stay in use.
                    this.fullScrPass = fullScrPass;
                    this.fullScreenPassMaterial = this.fullScrPass.fullscreenPassMaterial;
                }
            }
        });
        fullScreenPassMaterial.SetFloat(exponentParamName, exponentValue);
        fullScreenPassMaterial.SetFloat(saturationParamName, saturationValue);
    }

    public void Update()
    {
        
    }

}
