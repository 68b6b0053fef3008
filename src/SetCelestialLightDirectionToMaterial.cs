/*
 * Writes a stored light direction into one renderer's shared material as the "_LightDirection"
 * vector. In the editor, Update writes it every frame, including in play mode. In a built player,
 * only SetLightDirection writes it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetCelestialLightDirectionToMaterial : MonoBehaviour
{
    public Vector3 _lightDirection;
    public Renderer _renderer;

    public const string LIGHT_DIRECTION_NAME = "_LightDirection";
    public readonly int LIGHT_DIRECTION_ID = Shader.PropertyToID(LIGHT_DIRECTION_NAME);

    void Update()
    {
        if (Application.isEditor) UpdateMaterial();
    }

    public void SetLightDirection(Vector3 lightDirection)
    {
        _lightDirection = lightDirection;
        if (Application.isPlaying) UpdateMaterial();
    }

    public void UpdateMaterial()
    {
        // Writing to sharedMaterial changes the material asset itself, so every renderer using
        // that material gets the same direction.
        _renderer.sharedMaterial.SetVector(LIGHT_DIRECTION_ID, _lightDirection);
    }
}
