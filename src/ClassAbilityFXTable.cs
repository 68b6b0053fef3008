/*
 * Data table asset, created from the asset menu, that holds one shader reference.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ClassAbilityFXTable", menuName = "SYSALIN/Data Tables/ClassAbilityFXTable")]
public class ClassAbilityFXTable : DataTable<ClassAbilityFXTable>
{
    public Shader ClassAbilitySurfaceShader;
}
