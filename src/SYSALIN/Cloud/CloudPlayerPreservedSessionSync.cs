using System.Runtime.CompilerServices;
using Gameplay.Perks;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using Utilities;

namespace SYSALIN.Cloud {
    /// <summary>
    /// Provides functionality to sync player session data with cloud data.
    /// </summary>
    public class CloudPlayerPreservedSessionSync : ChainOfResponsibility<SYSALIN.Profile.IPlayerPreservedSessionData>, SYSALIN.Profile.IPlayerPreservedSessionData {
        public PreservedGameSession PreservedSession { [MethodImpl(MethodImplOptions.NoInlining)] get { return default; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StoreSession(PreservedGameSession session) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearSession() { }
    }
}
