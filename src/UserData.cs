using System;

/// <summary>
/// Base of the records that LocalUserSettingsManager keeps for the local user, one JSON file a
/// type under the persistent data folder (for example LocalPlayerSetup).
/// </summary>
[Serializable]
public abstract partial class UserData
{
}
