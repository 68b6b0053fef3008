// Stand-in for the legacy Vivox SDK (VivoxUnity, VivoxUnity.Common): src imports these namespaces and calls nothing in them; each holds one plain type so the import stands.
namespace VivoxUnity
{
    /// <summary>
    /// The kinds of channel of the legacy SDK.
    /// </summary>
    public enum ChannelType
    {
        Echo,
        NonPositional,
        Positional
    }
}

namespace VivoxUnity.Common
{
    /// <summary>
    /// The connection states of the legacy SDK.
    /// </summary>
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }
}
