namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// How many things ask for the character to be hidden (terminals in use add to it, leaving
        /// takes away); read as a bool it says whether anything still does.
        /// </summary>
        public CountedBlocker HideCharacterBlocker = new CountedBlocker();
    }

    /// <summary>
    /// A count of holders: adding true takes a hold, subtracting true releases one (never below
    /// zero), false changes nothing; it is true while any hold is kept.
    /// </summary>
    public class CountedBlocker
    {
        public int Count;

        public static CountedBlocker operator +(CountedBlocker blocker, bool hold)
        {
            blocker ??= new CountedBlocker();
            if (hold)
                blocker.Count++;
            return blocker;
        }

        public static CountedBlocker operator -(CountedBlocker blocker, bool hold)
        {
            blocker ??= new CountedBlocker();
            if (hold && blocker.Count > 0)
                blocker.Count--;
            return blocker;
        }

        public static implicit operator bool(CountedBlocker blocker)
        {
            return blocker != null && blocker.Count > 0;
        }
    }
}
