using System.Collections.Generic;
using Newtonsoft.Json;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// Lookup by meta id: a voice line by its voice key, a voice sequence by its id. The sequences
    /// are read once from the database definition, a JSON list of sequences.
    /// </summary>
    public partial class VoiceDatabase
    {
        private List<VoiceSequence> _voiceSequences;

        /// <summary>
        /// The sequences of the database definition; empty without one.
        /// </summary>
        public List<VoiceSequence> VoiceSequences
        {
            get
            {
                if (_voiceSequences == null)
                {
                    var text = voiceDatabaseDefinition != null ? voiceDatabaseDefinition.text : null;
                    _voiceSequences = string.IsNullOrEmpty(text)
                        ? new List<VoiceSequence>()
                        : JsonConvert.DeserializeObject<List<VoiceSequence>>(text) ?? new List<VoiceSequence>();
                }
                return _voiceSequences;
            }
        }

        /// <summary>
        /// The entry of that kind with the meta id; null when there is none.
        /// </summary>
        public TItem GetByMetaId<TItem>(string metaId) where TItem : class
        {
            if (metaId == null)
            {
                return null;
            }
            if (typeof(TItem) == typeof(LocItem))
            {
                return VoiceSheet?.LocItems?.Find(item => item.VoiceKey == metaId) as TItem;
            }
            if (typeof(TItem) == typeof(VoiceSequence))
            {
                return VoiceSequences.Find(sequence => sequence.Id == metaId) as TItem;
            }
            return null;
        }
    }
}
