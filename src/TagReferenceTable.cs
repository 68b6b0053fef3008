/*
 * Data table asset, made from the Create Asset menu, with one ScriptableObject reference per named
 * tag, each marked with the CsTagRef attribute; DataTable is parameterized by this class itself.
 */
using UnityEngine;
using ResourceAssets;

[CreateAssetMenu(fileName = "TagReferenceTable", menuName = "CG/Data Tables/Tag Reference Table")]
public class TagReferenceTable : DataTable<TagReferenceTable>
{
    [CsTagRef] public ScriptableObjectRef PowerGeneratorObjective;
    [CsTagRef] public ScriptableObjectRef InfestationSpawner;
    [CsTagRef] public ScriptableObjectRef DesecrationSpawner;
    [CsTagRef] public ScriptableObjectRef Elite;
    [CsTagRef] public ScriptableObjectRef Decoy;
    [CsTagRef] public ScriptableObjectRef Respawned;
    [CsTagRef] public ScriptableObjectRef Revenant;
    [CsTagRef] public ScriptableObjectRef Temperance;
    [CsTagRef] public ScriptableObjectRef Vigilance;
    [CsTagRef] public ScriptableObjectRef Bravery;
}
