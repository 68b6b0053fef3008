/*
 * Holds one preserved game session, which can be stored or cleared.
 */
using ResourceAssets;

namespace SYSALIN.Profile
{
	public interface IPlayerPreservedSessionData
	{
		PreservedGameSession PreservedSession { get; set; }
		void StoreSession(PreservedGameSession session);
		void ClearSession();
	}
}
