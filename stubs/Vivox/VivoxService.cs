// Stand-in for Vivox v16 (Unity.Services.Vivox): voice and text chat on this machine alone: logging in and joining succeed, no channel carries voice.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Unity.Services.Authentication;

namespace Unity.Services.Vivox
{
    /// <summary>
    /// The Vivox entry.
    /// </summary>
    public static class VivoxService
    {
        public static IVivoxService Instance { get; } = new LocalVivoxService();
    }

    public interface IVivoxService
    {
        event Action LoggedIn;
        event Action LoggedOut;
        event Action<string> ChannelJoined;
        event Action<string> ChannelLeft;
        event Action<VivoxParticipant> ParticipantAddedToChannel;
        event Action<VivoxParticipant> ParticipantRemovedFromChannel;
        event Action<VivoxMessage> ChannelMessageReceived;

        bool IsLoggedIn { get; }
        ReadOnlyDictionary<string, ReadOnlyCollection<VivoxParticipant>> ActiveChannels { get; }
        ReadOnlyCollection<VivoxInputDevice> AvailableInputDevices { get; }
        VivoxInputDevice ActiveInputDevice { get; }

        Task InitializeAsync();
        Task LoginAsync(LoginOptions options = null);
        Task LogoutAsync();
        Task JoinGroupChannelAsync(string channelName, ChatCapability chatCapability, ChannelOptions channelOptions = null);
        Task LeaveChannelAsync(string channelName);
        Task SendChannelTextMessageAsync(string channelName, string message, MessageOptions options = null);
        Task<ReadOnlyCollection<VivoxMessage>> GetChannelTextMessageHistoryAsync(string channelName, int requestSize = 10, ChatHistoryQueryOptions options = null);
        Task SetInputDeviceAsync(VivoxInputDevice device);
    }

    /// <summary>
    /// Each joined channel holds the local player alone; its text messages are kept as its history.
    /// There is no audio device on this machine. Engine.Reset forgets it all.
    /// </summary>
    internal class LocalVivoxService : IVivoxService
    {
        private readonly Dictionary<string, List<VivoxParticipant>> channels = new Dictionary<string, List<VivoxParticipant>>();
        private readonly Dictionary<string, List<VivoxMessage>> history = new Dictionary<string, List<VivoxMessage>>();
        private string displayName;

        public LocalVivoxService()
        {
            UnityEngine.Engine.Resetting += () =>
            {
                channels.Clear();
                history.Clear();
                displayName = null;
                IsLoggedIn = false;
                ActiveInputDevice = null;
            };
        }

        public event Action LoggedIn;
        public event Action LoggedOut;
        public event Action<string> ChannelJoined;
        public event Action<string> ChannelLeft;
        public event Action<VivoxParticipant> ParticipantAddedToChannel;
        public event Action<VivoxParticipant> ParticipantRemovedFromChannel;
        public event Action<VivoxMessage> ChannelMessageReceived;

        public bool IsLoggedIn { get; private set; }

        public ReadOnlyDictionary<string, ReadOnlyCollection<VivoxParticipant>> ActiveChannels =>
            new ReadOnlyDictionary<string, ReadOnlyCollection<VivoxParticipant>>(
                channels.ToDictionary(pair => pair.Key, pair => pair.Value.AsReadOnly()));

        /// <summary>
        /// This list is always empty, and SetInputDeviceAsync takes any device, even one not
        /// listed; Vivox lists the machine's real audio input devices.
        /// </summary>
        public ReadOnlyCollection<VivoxInputDevice> AvailableInputDevices { get; } = new List<VivoxInputDevice>().AsReadOnly();

        public VivoxInputDevice ActiveInputDevice { get; private set; }

        private static string LocalPlayerId => AuthenticationService.Instance.PlayerId ?? "local-player";

        public Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        public Task LoginAsync(LoginOptions options = null)
        {
            displayName = options?.DisplayName;
            if (!IsLoggedIn)
            {
                IsLoggedIn = true;
                LoggedIn?.Invoke();
            }
            return Task.CompletedTask;
        }

        public async Task LogoutAsync()
        {
            foreach (string channelName in channels.Keys.ToList())
            {
                await LeaveChannelAsync(channelName);
            }
            if (IsLoggedIn)
            {
                IsLoggedIn = false;
                LoggedOut?.Invoke();
            }
        }

        /// <summary>
        /// chatCapability and channelOptions are ignored. No audio connection is made, and the
        /// channel lists only the local participant, whereas Vivox connects the requested audio or
        /// text and adds other players who are in the channel.
        /// </summary>
        public async Task JoinGroupChannelAsync(string channelName, ChatCapability chatCapability, ChannelOptions channelOptions = null)
        {
            if (!IsLoggedIn)
            {
                throw new InvalidOperationException("LoginAsync must complete before joining a channel.");
            }
            if (string.IsNullOrEmpty(channelName))
            {
                throw new ArgumentException("A channel name is required.", nameof(channelName));
            }
            if (channels.ContainsKey(channelName))
            {
                return;
            }
            var self = new VivoxParticipant(channelName, LocalPlayerId, displayName, true);
            channels.Add(channelName, new List<VivoxParticipant> { self });
            ChannelJoined?.Invoke(channelName);
            ParticipantAddedToChannel?.Invoke(self);
        }

        public Task LeaveChannelAsync(string channelName)
        {
            if (channelName != null && channels.TryGetValue(channelName, out var participants))
            {
                channels.Remove(channelName);
                foreach (var participant in participants)
                {
                    ParticipantRemovedFromChannel?.Invoke(participant);
                }
                ChannelLeft?.Invoke(channelName);
            }
            return Task.CompletedTask;
        }

        public async Task SendChannelTextMessageAsync(string channelName, string message, MessageOptions options = null)
        {
            if (channelName == null || !channels.ContainsKey(channelName))
            {
                throw new InvalidOperationException("Not in channel " + channelName + ".");
            }
            var sent = new VivoxMessage
            {
                ChannelName = channelName,
                SenderPlayerId = LocalPlayerId,
                SenderDisplayName = displayName,
                MessageText = message,
                MessageId = Guid.NewGuid().ToString("N"),
                ReceivedTime = DateTime.UtcNow,
                FromSelf = true
            };
            if (!history.TryGetValue(channelName, out var messages))
            {
                messages = new List<VivoxMessage>();
                history.Add(channelName, messages);
            }
            messages.Add(sent);
            ChannelMessageReceived?.Invoke(sent);
        }

        /// <summary>
        /// History comes only from messages this player sent in this process, and it stays readable
        /// after the channel is left; Vivox fetches a channel's history, including other players'
        /// messages, from its service.
        /// </summary>
        public async Task<ReadOnlyCollection<VivoxMessage>> GetChannelTextMessageHistoryAsync(string channelName, int requestSize = 10, ChatHistoryQueryOptions options = null)
        {
            if (channelName == null || !history.TryGetValue(channelName, out var messages))
            {
                return new List<VivoxMessage>().AsReadOnly();
            }
            IEnumerable<VivoxMessage> found = messages.Where(message =>
                (options?.TimeStart == null || message.ReceivedTime >= options.TimeStart) &&
                (options?.TimeEnd == null || message.ReceivedTime <= options.TimeEnd) &&
                (string.IsNullOrEmpty(options?.SearchText) || (message.MessageText ?? "").Contains(options.SearchText)));
            var list = found.ToList();
            return list.Skip(Math.Max(0, list.Count - requestSize)).ToList().AsReadOnly();
        }

        public Task SetInputDeviceAsync(VivoxInputDevice device)
        {
            ActiveInputDevice = device;
            return Task.CompletedTask;
        }
    }
}
