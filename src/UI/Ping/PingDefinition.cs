/*
 * A ScriptableObject asset that describes one kind of ping: the finders that locate its target,
 * its FMOD sounds, its USS style string and its sort category. ContainerGuid reads and writes the
 * asset GUID for the resource-asset interface.
 */
using FMODUnity;
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    public partial class PingDefinition : ScriptableObject, ISelfReferencingResourceAsset
    {
        [SerializeField] public GUIDUnion assetGuid;

        public GUIDUnion ContainerGuid
        {
            get => assetGuid;
            set => assetGuid = value;
        }

        [SerializeReference] public List<PingTargetFinder> TargetFinders;

        /// <summary>
        /// This is the legacy string path; the EventRef attribute names the EventReference field it
        /// migrates to.
        /// </summary>
        [SerializeField, EventRef(MigrateTo = nameof(AppearAudioReference))] public string AppearAudio;
        [SerializeField] public EventReference AppearAudioReference;

        [SerializeField, EventRef(MigrateTo = nameof(CreateAudioReference))] public string CreateAudio;
        [SerializeField] public EventReference CreateAudioReference;

        public string USS;

        /// <summary>
        /// Sort rank of the ping: definitions of a higher category come first.
        /// </summary>
        public int PingDefinitionCategory;

        public PingableItem GetTarget(out Vector3 localPos)
        {
            // Finders are tried in list order. The first non-null item wins, together with the
            // position that finder produced.
            foreach (var targetFinder in TargetFinders)
            {
                PingableItem item = targetFinder.GetTarget(out localPos);
                if(item != null) return item;
            }

            localPos = Vector3.zero;
            return null;
        }
    }
}
