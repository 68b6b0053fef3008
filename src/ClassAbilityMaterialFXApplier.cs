/*
 * Once per frame while IsAnimating is set, writes the rune opacity and intensity values to every
 * material on every renderer under the character customization, including inactive ones.
 * ClearRunes stops this component's coroutines and zeroes both values, and the next Update writes
 * those zeroes out.
 */
using UnityEngine;
using SYSALIN.Client.Player;
using SYSALIN.Game.Player;
using SYSALIN.Ship;
using Sirenix.OdinInspector;

public class ClassAbilityMaterialFXApplier : MonoBehaviour
{
  public const string MATERIAL_CLASS_ABILITY_OPACITY_KEY = "_ClassAbilityRunes_Opacity";
  public const string MATERIAL_CLASS_ABILITY_INTENSITY_KEY = "_ClassAbilityRunes_Intensity";

  public PlayerCharacterCustomization CharacterCustomization;

  public bool IsAnimating = true;
  public float OpacityAmount = 0.0f;
  public float IntensityAmount = 0.0f;
  public static readonly int ClassAbilityRunesOpacity = Shader.PropertyToID("_ClassAbilityRunes_Opacity");
  public static readonly int ClassAbilityRunesIntensity = Shader.PropertyToID("_ClassAbilityRunes_Intensity");

  public void Awake()
  {
  }

  public void Update()
  {
    if (IsAnimating)
    {
      UpdateMaterials(OpacityAmount, IntensityAmount);
    }
  }

  public void ClearRunes()
  {
    StopAllCoroutines();
    OpacityAmount = 0.0f;
    IntensityAmount = 0.0f;
  }

  public void UpdateMaterials(float _opacity, float _intensity)
  {
    // Renderer.materials returns per-renderer material instances, so each renderer is changed on
    // its own rather than through the shared asset.
    Renderer[] renderers = CharacterCustomization.GetComponentsInChildren<Renderer>(true);

    foreach (Renderer rend in renderers)
    {
      Material[] materials = rend.materials;
      for (int i = 0; i < materials.Length; i++)
      {
        Material material = materials[i];
        material.SetFloat(ClassAbilityRunesOpacity, _opacity);
        material.SetFloat(ClassAbilityRunesIntensity, _intensity);
      }
    }
  }
}
