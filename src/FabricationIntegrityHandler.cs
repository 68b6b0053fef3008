/*
 * Drives a timed blend of two shader floats on the construction materials of this object's
 * renderer. Awake collects every material whose name contains ConstructionShader. StartFade or
 * StartFadeWithPresetTime arms the fade. Update then lerps _FIntegrity and _EmOpacity each frame
 * until the duration has passed, stops, and resets the timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FabricationIntegrityHandler : MonoBehaviour
{
    [SerializeField] public List <Material> constructionMaterials;

    public bool isFading = false;
    public float elapsedTime = 0.0f;
    public float durationInSeconds = 1.0f;
    public bool isFadeIn;
    public float rollbackIntegrityValue;

    public void Awake()
    {
        FindConstructionMaterials();
    }
    
    public void Update()
    {
        if (isFading)
        {
            elapsedTime += Time.deltaTime;
            
            float integrityValue_0;
            float emissionValue_0;
            
            float integrityValue_1;
            float emissionValue_1;

            // A fade in goes from integrity -1 to rollbackIntegrityValue and from emission -1 to
            // -3. A fade out goes from rollbackIntegrityValue to 1 and from emission -3 to -1. For
            // example, a fade out with rollback 0 and a 1 second duration gives integrity 0.25 and
            // emission -2.5 at 0.25 seconds.
            if (isFadeIn)
            {
                integrityValue_0 = -1f;
                emissionValue_0 = -1f;
                
                integrityValue_1 = rollbackIntegrityValue;
                emissionValue_1 = -3f;
            }
            else
            {
                integrityValue_0 = rollbackIntegrityValue;
                emissionValue_0 = -3;
                
                integrityValue_1 = 1f;
                emissionValue_1 = -1f;
            }
            
            foreach (var m in constructionMaterials)
            {
                // Mathf.Lerp clamps t to 0..1, so the frame that overshoots the duration still
                // lands exactly on the end values.
                m.SetFloat("_FIntegrity",Mathf.Lerp(integrityValue_0, integrityValue_1, elapsedTime / durationInSeconds));
                m.SetFloat("_EmOpacity", Mathf.Lerp(emissionValue_0, emissionValue_1, elapsedTime / durationInSeconds));
            }
            if (elapsedTime >= durationInSeconds)
            {
                isFading = false;
                elapsedTime = 0.0f;
            }
        }
    }

    [ContextMenu("Find Material")]
    public void FindConstructionMaterials()
    {
        Renderer renderer;
        renderer = GetComponent<Renderer>();
        if (renderer == null)
        {
            renderer = GetComponentInChildren<Renderer>();
        }
        if (renderer != null)
        {
            Material[] tmpMaterials = renderer.materials;
            foreach (var mat in tmpMaterials)
            {
                // The match is on a substring of the material name, not an exact name.
                if (mat.name.Contains("ConstructionShader"))
                {
                    constructionMaterials.Add(mat);
                }
            }
        }
    }

    public void StartFade(float _durationInSeconds, bool _isFadeIn)
    {
        durationInSeconds = _durationInSeconds;
        isFadeIn = _isFadeIn;
        isFading = true;
        elapsedTime = 0;
    }
    
    /// <summary>
    /// This keeps the previous durationInSeconds, whether it came from the inspector or from an
    /// earlier StartFade.
    /// </summary>
    public void StartFadeWithPresetTime(bool _isFadeIn)
    {
        isFadeIn = _isFadeIn;
        isFading = true;
        elapsedTime = 0;
    }
}
