/*
 * Fades the _Alpha property of every material on the child renderers, linearly over fadeDuration.
 * Start, and Unity's editor Reset message, gather the renderers and their materials. Fade sets the
 * starting alpha and starts the fade, and Update advances it each frame until the time is up.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClassAbilityVFXOutlineHandler : MonoBehaviour
{
    [SerializeField] public List<Renderer> classAbilityVfxRenderers;
    [SerializeField] public float fadeDuration = 2.0f;
    
    public bool isFading = false;
    public bool isFadeIn = false;
    public List<Material> vfxMaterials;
    public float elapsedTime = 0.0f;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start() 
    {
        Reset();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Reset()
    {
        // GetComponentsInChildren includes this object's own renderers and skips inactive
        // children.
        classAbilityVfxRenderers = new List<Renderer>(GetComponentsInChildren<Renderer>());
        CollectMaterials();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        if(isFading)
        {
            elapsedTime += Time.deltaTime;
            // With a 2 s duration and 0.5 s elapsed, a fade in gives 0.25 and a fade out 0.75; the
            // last frame can overshoot past 1 or below 0 because the value is not clamped.
            var fadeAmount = isFadeIn  ? elapsedTime / fadeDuration : 1 - (elapsedTime / fadeDuration);
            foreach(var mat in vfxMaterials)
            {
                mat.SetFloat("_Alpha", fadeAmount); 
            }
            if(elapsedTime >= fadeDuration)
            {
                isFading = false;
            }
        } 
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Fade(bool fadeInOrOut)
    { 
        // Restarting during a fade resets the time, so alpha jumps straight to the new start
        // value.
        elapsedTime = 0.0f;
        isFading = true;
        isFadeIn = fadeInOrOut;

        foreach(var mat in vfxMaterials)
        {
            if(fadeInOrOut)
            {
                mat.SetFloat("_Alpha", 0.0f);
            }
            else
            {
                mat.SetFloat("_Alpha", 1.0f);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CollectMaterials()
    {
        vfxMaterials = new List<Material>();
        foreach(var rend in classAbilityVfxRenderers)
        {
            // Renderer.materials returns this renderer's own material instances, so the alpha
            // changes do not reach shared materials.
            vfxMaterials.AddRange(rend.materials);
        }
    }
}
