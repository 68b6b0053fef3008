/*
 * Turns a received ping into a JSON log entry and hands it to LoggerSingleton under the sender's
 * nickname and user id.
 */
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
            // The body is built at once; the nickname is the player's room nickname.
            string logBody = JsonConvert.SerializeObject(new PingLoggerData(pingTargetInfo.Item, pingTargetInfo.PingDefinitionIndex));

            string nickName = player.NickName;
            {
                // The entry is stamped with local DateTime.Now and LogType.Ping; its body holds
                // only the item and the definition index.
                LoggerSingleton.Instance.LogForUsername(nameof(PingComponent), nickName, DateTime.Now, LogType.Ping, player.UserId, logBody);
            }
        }
    }
}
