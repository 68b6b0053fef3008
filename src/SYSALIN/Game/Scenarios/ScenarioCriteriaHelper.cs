/*
 * Static queries over MultiplayerManager used by the scenario criteria: average and highest player
 * rank, room player count, the critical quest result flags, and a map of skills shared with other
 * players. Every method first checks for a manager and an active room and otherwise returns 0 or,
 * for the dictionary query, null, so callers must handle both. Ranks combine the local player's
 * current rank with MultiplayerManager.Ranks.
 */
using System.Collections.Generic;
using System.Linq;
using Client;
using DG.Tweening;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Client.UserData;
using SYSALIN.Utils;
using CollectionExtensions = SYSALIN.Utils.CollectionExtensions;

namespace SYSALIN.Game.Scenarios
{
   using Player = Photon.Realtime.Player;

   public static class ScenarioCriteriaHelper
   {
      public static int GetAveragePlayerRank()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom) return 0;

         // The local rank is added to the sum and the divisor is Ranks.Count + 1, so it is never
         // zero; integer division truncates, e.g. local 5 with Ranks 3 and 4 gives 12 / 3 = 4, and
         // local 5 with Ranks 4 gives 9 / 2 = 4.
         return ((int) MultiplayerManager.Instance.PlayerController.Skills.CurrentRank.value + MultiplayerManager.Instance.Ranks.Sum(i => i.value)) / (MultiplayerManager.Instance.Ranks.Count + 1);
      }

      public static int FindHighestPlayerRank()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom) return 0;

         // Seeded with the local rank, so an empty Ranks returns it unchanged; local 3 with Ranks
         // 7 and 2 yields 7.
         int highestRank = (int) MultiplayerManager.Instance.PlayerController.Skills.CurrentRank.value;

         foreach (int rank in MultiplayerManager.Instance.Ranks)
         {
            highestRank = rank > highestRank ? rank : highestRank;
         }

         return highestRank;
      }

      public static Dictionary<GUIDUnion, List<Player>> GetSharedMutators()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom) return null;

         // Starts as a copy of the local skill lists; matches found below are appended to the
         // copied lists.
         Dictionary<GUIDUnion, List<Player>> sharedMutators = MultiplayerManager.Instance.PlayerController.Skills.Instantiated.Dictionary.ToDictionary(p => p.Key, p => new List<Player>(p.Value));
         // Only keys added to this in the final loop reach the caller; sharedMutators is working
         // state.
         Dictionary<GUIDUnion, List<Player>> messagesToSend = CollectionExtensions.CreateDictionaryWithVRKeys<GUIDUnion, List<Player>>(false);

         foreach (KeyValuePair<GUIDUnion, List<Player>> pair in MultiplayerManager.Instance.PlayerController.Skills.Instantiated.Dictionary)
         {
            foreach (Player player in pair.Value)
            {
               // A player with no PlayerMutators entry is skipped, and the search goes on to the
               // count check below.
               if (MultiplayerManager.Instance.PlayerMutators.TryGetValue(player.NickName, out Dictionary<GUIDUnion, List<Player>> mutators))
               {
                  foreach (KeyValuePair<GUIDUnion, List<Player>> mutatorPair in mutators)
                  {
                     // Keep track of each time we find this skill, but don't re-count the local player here, which will always exist
                     if (pair.Key.Equals(mutatorPair.Key) && player != PhotonNetwork.LocalPlayer)
                     {
                        sharedMutators.IncrementListCount(mutatorPair.Key, player);
                     }
                  }
               }
               else
               {
                  continue;
               }
            }
         }

         foreach (KeyValuePair<GUIDUnion, List<Player>> pair in sharedMutators)
         {
            // Compares the grown copy's length with the length of the local list for the same
            // skill.
            if (pair.Value.Count >= MultiplayerManager.Instance.PlayerController.Skills.Instantiated.Dictionary[pair.Key].Count)
            {
               // Stores a reference to the local list itself, not the copy holding the added
               // players.
               messagesToSend[pair.Key] = MultiplayerManager.Instance.PlayerController.Skills.Instantiated.Dictionary[pair.Key];
            }
         }

         return messagesToSend;
      }

      public static int GetPlayerCount()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom) return 0;

         return MultiplayerManager.Instance.PlayerLifecycleManager.RoomPlayers.Count;
      }

      public static QuestResult GetQuestResult()
      {
         // Literal 0 converts to a QuestResult with no flags set, so a criterion masking it finds
         // no match.
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom) return 0;

         return MultiplayerManager.Instance.PlayerLifecycleManager.QuestResultFlagsCritical;
      }
   }
}
