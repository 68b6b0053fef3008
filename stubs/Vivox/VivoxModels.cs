// Stand-in for Vivox v16 (Unity.Services.Vivox): the options, participants, messages and devices of the voice and text service.
using System;

namespace Unity.Services.Vivox
{
    public enum ChatCapability
    {
        TextOnly,
        AudioOnly,
        TextAndAudio
    }

    public class LoginOptions
    {
        public string DisplayName;
        public bool EnableTTS;
    }

    public class ChannelOptions
    {
        public bool MakeActiveChannelUponJoining;
    }

    public class MessageOptions
    {
        public string Metadata;
    }

    /// <summary>
    /// Limits of a text history request: a time window and an optional text filter.
    /// </summary>
    public class ChatHistoryQueryOptions
    {
        public DateTime? TimeStart;
        public DateTime? TimeEnd;
        public string SearchText;
    }

    /// <summary>
    /// A player in a channel. Here only the local player is ever in one, and no voice reaches it:
    /// speech is never detected.
    /// </summary>
    public class VivoxParticipant
    {
        internal VivoxParticipant(string channelName, string playerId, string displayName, bool isSelf)
        {
            ChannelName = channelName;
            PlayerId = playerId;
            DisplayName = displayName;
            IsSelf = isSelf;
        }

        public event Action ParticipantMuteStateChanged;

        public string ChannelName { get; }
        public string PlayerId { get; }
        public string DisplayName { get; }
        public bool IsSelf { get; }
        public bool IsMuted { get; private set; }
        public bool SpeechDetected => false;
        public double AudioEnergy => 0;

        public void MutePlayerLocally()
        {
            SetMuted(true);
        }

        public void UnmutePlayerLocally()
        {
            SetMuted(false);
        }

        private void SetMuted(bool muted)
        {
            if (IsMuted == muted)
            {
                return;
            }
            IsMuted = muted;
            ParticipantMuteStateChanged?.Invoke();
        }
    }

    /// <summary>
    /// One text message sent in a channel.
    /// </summary>
    public class VivoxMessage
    {
        public string ChannelName { get; internal set; }
        public string SenderPlayerId { get; internal set; }
        public string SenderDisplayName { get; internal set; }
        public string MessageText { get; internal set; }
        public string MessageId { get; internal set; }
        public DateTime ReceivedTime { get; internal set; }
        public bool FromSelf { get; internal set; }
    }

    /// <summary>
    /// An audio capture device.
    /// </summary>
    public class VivoxInputDevice
    {
        public string DeviceName { get; internal set; }
        public string DeviceID { get; internal set; }
    }
}
