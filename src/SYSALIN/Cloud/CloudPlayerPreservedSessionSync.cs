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
        public PreservedGameSession PreservedSession { [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.PreservedSession; } [MethodImpl(MethodImplOptions.NoInlining)] set { _successor.PreservedSession = value; } }

        /// <summary>
        /// Stores the session in the next layer and uploads it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StoreSession(PreservedGameSession session) {
            _successor.StoreSession(session);
            CloudProfileWriter.WritePreservedSession(session);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearSession() {
            _successor.ClearSession();
            CloudProfileWriter.WritePreservedSession(_successor.PreservedSession);
        }
    }
}
