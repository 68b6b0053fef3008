/*
 * Component for one part of an orbit object that can receive hits and damage. It carries a defense
 * type, an invulnerability value, a container GUID, stat and gameplay tags, and a central
 * transform.
 */
using SYSALIN.Client.Combat;
using SYSALIN.Space;
using Gameplay.Tags;
using Gameplay.Utilities;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using IHitReceiver = SYSALIN.Space.IHitReceiver;
using IDamageReceiver = SYSALIN.Space.IDamageReceiver;

public partial class OrbitObjectPart : MonoBehaviour, IDamageReceiver, IHitReceiver, ISelfReferencingResourceAsset, IStatCollectionHolder, ITaggable {
    [SerializeField] public DefenseType _defenseType;
    [SerializeField] public OrbitObject _orbitObject;
    public ModifiableInt Invulnerability;
    public GUIDUnion containerGuid;

    /// <summary>
    /// Both old names stay mapped, so scenes saved under either one still fill this field.
    /// </summary>
    [FormerlySerializedAs("pivotCentralPosition")] [FormerlySerializedAs("overridenAITargetingPosition")] [SerializeField]
    public Transform centralPosition;

    public StatTagCollection statCollection;
    [SerializeField] public CsTag[] csTags;
}
