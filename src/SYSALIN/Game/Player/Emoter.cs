using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Plays emotes on one part of the character (its face or its body) and keeps which emote and
    /// variation it plays; IsBusy tells that the part is taken by an emote or another action.
    /// </summary>
    public class Emoter : MonoBehaviour
    {
        public bool IsBusy;
        public Emote CurrentEmote;
        public int CurrentVariation;
        public float EmoteStartTime;

        /// <summary>
        /// Plays the emote's variation; an emote already playing is only restarted when restart is
        /// set.
        /// </summary>
        public void PlayEmote(Emote emote, int variation, bool restart)
        {
            if (!restart && emote == CurrentEmote && variation == CurrentVariation)
                return;
            CurrentEmote = emote;
            CurrentVariation = variation;
            EmoteStartTime = Time.time;
        }
    }
}
