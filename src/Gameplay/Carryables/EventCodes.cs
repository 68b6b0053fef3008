namespace Gameplay.Carryables
{
	/// <summary>
	/// Photon event codes of the carryable handshake between a client and the host. Codes are
	/// below 200, which Photon keeps for itself.
	/// </summary>
	public static class EventCodes
	{
		public const byte CarryableInsertRequest = 120;
		public const byte CarryableInsertRequestResponse = 121;
		public const byte CarryableInsert_Complete = 122;
		public const byte CarryableReleaseRequest = 123;
		public const byte CarryableRelease_Complete = 124;
		public const byte CarryableEjectRequest = 125;
		public const byte CarryableEject_Complete = 126;
		public const byte CarryableRequestResponse = 127;
	}
}
