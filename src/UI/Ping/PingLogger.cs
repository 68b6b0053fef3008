using Newtonsoft.Json;
using Opsive.UltimateCharacterController.Networking.Character;
using Photon.Realtime;
using System;

namespace UI.Ping
{
    public class PingLogger
    {
        public void SendLog(Player player, PingComponent.PingTargetInfo pingTargetInfo, PingDefinition ping)
        {
            // The body is built at once; only the nickname lookup is asynchronous, so the log
            // entry may be written later.
            string logBody = JsonConvert.SerializeObject(new PingLoggerData(pingTargetInfo.Item, pingTargetInfo.PingDefinitionIndex));

            CharacterLayerManager.GetNickname(player, (nickName) =>
            {
                // The timestamp is taken when the callback runs, not when the ping arrived.
                LoggerSingleton.Instance.LogForUsername(nameof(PingComponent), nickName, DateTime.Now, LogType.Ping, player.UserId, logBody);
            });
        }
    }
}
