/*
 * Asset holding a reward's alloy amount, read through Alloys.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AlloyReward", menuName = "CG/AlloyReward")]
public class AlloyReward : SelfReferencingScriptableObject
{
    [SerializeField]
    public int alloys = 0;

    public int Alloys => alloys;
}
