/*
 * Pairs one teammate's Player with the CoopBuddyData its card displays. The buddy panel creates it
 * and pushes room health into it.
 */
using System;
using UnityEngine;
using SYSALIN.Client;
using SYSALIN.Game.Player;
using Opsive.UltimateCharacterController.Game;
using SYSALIN.Client.PlayerData;
using Player = SYSALIN.Game.Player.Player;
using Debug = UnityEngine.Debug;

namespace UI.MainHUD
{
   public class CoopBuddyController : IDisposable
   {
       public CoopBuddyData Data
       {
           get => _data;
           set
           {
               _data = value;
           }
       }
       
       public CoopBuddyData _data;
       public Player player;
       
      
       /// <summary>
       /// Writes Health / MaxHealth as a ratio only when this entry's PL.u.E equals the locally
       /// instantiated player's; for example, 30 and 120 give 0.25. Other entries are left as they
       /// are.
       /// </summary>
       public void UpdateHp(float arg1, float arg2)
       {
           if (((UserEntity) player.TagObject).PL.u.E == ((UserEntity) PUNNetworkManager.instance.InstantiatedPlayer().TagObject).PL.u.E)
           {
               Data.healthRatio = arg1 / arg2;
           }
       }


       public void Dispose()
       {
           Data.Dispose();
       }
   }
}
