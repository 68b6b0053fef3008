/*
 * Copies the Inspector values for an energy layer and a rune layer onto a HUD material every
 * frame, so animating these fields drives the shader. The material is referenced directly, so the
 * changes land on that material and reach everything that uses it.
 */
using UnityEngine;

public class VFX_ClassAbility_HUD_materialHook : MonoBehaviour
{
    [SerializeField] public Material hudMaterial;
    
    //fields for animation setting.
    public bool isAnimating;

    //energy HUD
    public Color energyColor;
    public float maskSize;
    public float maskContrast;
    public float energyOpacity;

    //runes HUD
    public float runeSpinSpeed;
    public float runeFallingSpeed;
    public float runeMaskSize;
    public float runeMaskContrast;
    public Color runeColor;
    public float runesOpacity;
    public float totalOpacity;

    void Update()
    {
        //energy HUD
        hudMaterial.SetColor("_energyColor", energyColor);
        hudMaterial.SetFloat("_maskSize", maskSize);
        hudMaterial.SetFloat("_maskContrast", maskContrast);
        hudMaterial.SetFloat("_energyOpacity", energyOpacity);

        //runes HUD
        hudMaterial.SetColor("_runeColor", runeColor);
        hudMaterial.SetFloat("_runeSpinSpeed", runeSpinSpeed);
        // Shader property names are case-sensitive and must match the shader's reference names
        // exactly. This one starts with a capital R, unlike its neighbours.
        hudMaterial.SetFloat("_RuneFallingSpeed", runeFallingSpeed);
        hudMaterial.SetFloat("_runeMaskSize", runeMaskSize);
        hudMaterial.SetFloat("_runeMaskContrast", runeMaskContrast);
        hudMaterial.SetFloat("_runesOpacity", runesOpacity);
        hudMaterial.SetFloat("_totalOpacity", totalOpacity);
    }

}
