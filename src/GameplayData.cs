using UnityEngine;

/// <summary>
/// Game-wide data read by scene effects; ShaderVariables reads back the global shader values the
/// game has set (Shader.SetGlobal...), by property name.
/// </summary>
public static class GameplayData
{
    /// <summary>
    /// The global shader variables, read by name; an unset variable reads as zero.
    /// </summary>
    public static class ShaderVariables
    {
        public static int GetInt(string name) => Shader.GetGlobalInt(Shader.PropertyToID(name));

        public static float GetFloat(string name) => Shader.GetGlobalFloat(name);

        public static Vector4 GetVector(string name) => Shader.GetGlobalVector(name);
    }
}
