/*
 * Mirrors named values from GameplayData.ShaderVariables into a Visual Effect every frame. For
 * each enabled kind (integers, floats, vectors), it reads every listed name and sets the property
 * of the same name on the effect. Start calls Update so the effect holds the values before its
 * first frame.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GlobalShaderVariableSync : MonoBehaviour
{
    [SerializeField] public UnityEngine.VFX.VisualEffect visualEffect;

    [SerializeField] public bool syncIntegers = false;
    [SerializeField] public string[] integers;

    [SerializeField] public bool syncFloats = false;
    [SerializeField] public string[] floats;

    [SerializeField] public bool syncVectors = false;
    [SerializeField] public string[] vectors;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() => Update();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if(syncIntegers) foreach(var integer in integers) visualEffect.SetInt(integer, GameplayData.ShaderVariables.GetInt(integer));
        if(syncFloats) foreach(var single in floats) visualEffect.SetFloat(single, GameplayData.ShaderVariables.GetFloat(single));
        // Vectors are read and pushed as Vector4.
        if(syncVectors) foreach(var vector in vectors) visualEffect.SetVector4(vector, GameplayData.ShaderVariables.GetVector(vector));
    }
}
