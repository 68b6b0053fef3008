/*
 * Looks up voice sequences and voice lines from a data table. Static helpers forward to Instance.
 * Lines are LocItem entries and sequences are VoiceSequence entries, both fetched by meta id.
 * VoiceSequenceState wraps one sequence with the priority and callback of a single play request.
 * The two vital-initialization ids bypass the table and get a LocItem built on the fly from a
 * localized notice.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SYSALIN.Ship.Status;
using UnityEngine;
using UnityEngine.Localization;

namespace SYSALIN.Client.Audio
{
    public partial class VoiceDatabase : DataTable<VoiceDatabase>
    {
        [SerializeField]
        private TextAsset voiceDatabaseDefinition;
        [SerializeField]
        private LocalizedStringTable LocalizationSubtitleStringTable;
        [SerializeField]
        private LocSheet VoiceSheet;

        public static LocItem GetMessage(string voiceKey) => Instance.GetMessageInternal(voiceKey);

        /// <summary>
        /// Direct index into the sheet. IndexOfKey returns -1 for an unknown key, which is not a
        /// valid index here.
        /// </summary>
        public LocItem GetMessage(int index) => VoiceSheet.LocItems[index];

        /// <summary>
        /// Returns null when the id has no sequence, in which case GetSequenceInternal also logs an
        /// error.
        /// </summary>
        public static VoiceSequenceState GetSequenceState(string id, AbstractShipStatusEvent.NotificationEventPriority priority, Action<bool> endedCallback)
        {
            var sequence = Instance.GetSequenceInternal(id);
            return sequence != null ? new VoiceSequenceState(sequence, priority, endedCallback) : null;
        }

        /// <summary>
        /// Matches on the normalized VoiceKey, so the argument must already be in that
        /// letters-only, capitalized form.
        /// </summary>
        public int IndexOfKey(string voiceKey) => VoiceSheet.LocItems.FindIndex(x => x.VoiceKey == voiceKey);
        
        /// <summary>
        /// A null key returns null. The built item has no DescriptionId, so
        /// GetLocalizedMessageInternal returns its Text directly. voiceKeyCached is preset, so
        /// VoiceKey keeps the raw id.
        /// </summary>
        public LocItem GetMessageInternal(string voiceKey)
        {
            if (voiceKey == null)
                return null;

            return voiceKey == DashboardMessages.VitalInitWarningMessageId || voiceKey == DashboardMessages.VitalInitAllDeviceMessageId
                ? new LocItem
                {
                    SheetId = null,
                    Category = null,
                    DescriptionId = null,
                    Text = LocalizationManager.GetText(UXItemDescriptions.KEY_BANNERNOTIFICATION_VITALINITIALIZATION_NOTICE),
                    VoiceName = voiceKey,
                    voiceKeyCached = voiceKey
                }
                : GetByMetaId<LocItem>(voiceKey);
        }

        public VoiceSequence GetSequenceInternal(string id)
        {
            var voiceSequence = GetByMetaId<VoiceSequence>(id);
            if (voiceSequence == null)
            {
                Debug.LogErrorFormat("No found sequence {0}", id);
            }
            return voiceSequence;
        }

        /// <summary>
        /// A missing item or a missing table entry gives an empty string. An item without
        /// DescriptionId gives its Text. Otherwise the subtitle table entry goes through
        /// ProcessFloatingText.
        /// </summary>
        public string GetLocalizedMessageInternal(string voiceKey)
        {
            var item = GetMessageInternal(voiceKey);
            if (item == null)
            {
                return "";
            }
            if (item.DescriptionId == null)
            {
                return item.Text ?? "";
            }
            var localizationString = LocalizationSubtitleStringTable.GetTable().GetEntry(item.DescriptionId);
            if (localizationString == null)
            {
                return "";
            }
            return SubtitleEditorController.ProcessFloatingText(localizationString.Value);
        }
    }

    [Serializable]
    public class LocItem
    {
        public string SheetId = default;
        public string Category = default;
        public string DescriptionId = default;
        public string Text = default;
        public string VoiceName = default;
        /// <summary>
        /// Null until VoiceKey first computes it. A preset value is returned unchanged.
        /// </summary>
        public string voiceKeyCached = default;

        /// <summary>
        /// Derived from VoiceName by removing every character outside A–Z and a–z, then uppercasing
        /// the first letter. Example: "reactor_low-2" becomes "reactorlow", then "Reactorlow". A
        /// null name yields an empty key. The result is interned, so equal keys share one string
        /// instance.
        /// </summary>
        public string VoiceKey
        {
            get
            {
                if (voiceKeyCached == null)
                {
                    string result = VoiceName ?? string.Empty;

                    // Find and clear non-alpha chars
                    if (Regex.IsMatch(result, @"[^a-zA-Z]"))
                    {
                        result = Regex.Replace(result, @"[^a-zA-Z]", "");
                    }

                    // Ensure case
                    if (result.Length > 0)
                        result = char.ToUpper(result[0]) + result.Substring(1);
                    voiceKeyCached = result;
                }

                return string.Intern(voiceKeyCached);
            }
        }
    }

    [Serializable]
    public class VoiceSequence
    {
        [SerializeField]
        public string id;
        [SerializeField]
        public List<VoiceSequenceEvent> voiceEvents;

        /// <summary>
        /// Neither field has SerializeField, so Unity does not store them. They only hold runtime
        /// values, such as the portrait index VoiceController sets for vital-init messages.
        /// </summary>
        private string speakerName = default;
        private short characterPortraitIndex = 0;

        public string SpeakerName
        {
            get => speakerName;
            set => speakerName = value;
        }

        public short CharacterPortraitIndex
        {
            get => characterPortraitIndex;
            set => characterPortraitIndex = value;
        }

        public string Id => id;
        public List<VoiceSequenceEvent> VoiceEvents => voiceEvents;
    }

    [Serializable]
    public class VoiceSequenceEvent
    {
        [UnityEngine.Serialization.FormerlySerializedAs("voiceId")]
        [SerializeField]
        public string voiceKey;

        public string VoiceKey => voiceKey;
    }

    /// <summary>
    /// Per-request wrapper, so the same VoiceSequence can be queued several times with different
    /// priorities and callbacks.
    /// </summary>
    public class VoiceSequenceState
    {
        private readonly VoiceSequence sequence;
        private readonly AbstractShipStatusEvent.NotificationEventPriority priority;
        private readonly Action<bool> endedCallback;
        private bool hasEnded;

        public VoiceSequenceState(VoiceSequence sequence, AbstractShipStatusEvent.NotificationEventPriority priority, Action<bool> endedCallback)
        {
            this.sequence = sequence;
            this.priority = priority;
            this.endedCallback = endedCallback;
        }

        public VoiceSequence Sequence => sequence;

        public AbstractShipStatusEvent.NotificationEventPriority Priority => priority;

        public Action<bool> EndedCallback => endedCallback;

        public bool HasEnded
        {
            get => hasEnded;
            set => hasEnded = value;
        }
    }
}
