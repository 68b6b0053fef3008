using System;

/// <summary>
/// The player data package of this client: the protocol version its profiles are written in.
/// </summary>
public class PLAYERDATAPackage
{
    public static readonly PLAYERDATAPackage Instance = new PLAYERDATAPackage();

    public Version ClientProtocol { get; set; } = new Version(PlayerProfileVersionComparer.PERK_TOKENS_DEPRECATION_VERSION);
}
