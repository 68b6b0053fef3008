/*
 * Wraps a player selector int. The constants 0, 1 and 2 stand for all players, any player and the
 * triggering player, and the struct converts implicitly to its int.
 */
using System;
using SYSALIN.Game.Player;
using Newtonsoft.Json;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Serialization;
using SYSALIN.Space;
using System.Runtime.CompilerServices;
using System.Collections;

namespace SYSALIN.Game.Scenarios
{
    [Serializable]
    public partial struct PlayerID
    {
        public const int AllPlayers = 0;
        public const int AnyPlayer = 1;
        public const int TriggeringPlayer = 2;

        [SerializeField]
        public int value;

        /// <summary>
        /// Only the constructor sets this, so a default PlayerID has value 0, which is AllPlayers,
        /// and HasValue false.
        /// </summary>
        public bool HasValue { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerID(int val)
        {
            value = val;
            HasValue = true;
        }

        public System.Collections.IEnumerable TreeViewOfInts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Holds the same three values as the constants, built as a new array on each read.
                return new sbyte[]
                {
                    0,
                    1,
                    2
                };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeFor(Classifier.ClassifierContext context, Action<SYSALIN.Game.Player.Player> action, Func<SYSALIN.Game.Player.Player, bool> filter = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator int(PlayerID p)
        {
            // Returns value whether or not HasValue is set.
            return p.value;
        }
    }
}
