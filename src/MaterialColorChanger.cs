/*
 * Writes value into the named float of every listed material, in edit mode as well. It does so
 * only on frames where value differs from the previous frame's.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class MaterialColorChanger : MonoBehaviour
{
    [Range(0f, 2f)]
    public float value = 1;
    
    [SerializeField]
    public string colorName;

    public Material[] materials;
    public Renderer meshRenderer;
    public float lastValue;
    
    public void Update()
    {
        if (value != lastValue) {
            for (int i = 0; i < materials.Length; i++) {
                materials[i].SetFloat(colorName, value);
            }
        }

        lastValue = value;
    }
}
