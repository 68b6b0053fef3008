/*
 * Serializable container that holds a list of LocItem entries.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Utils;
using SYSALIN.Game.Player;

namespace SYSALIN.Client.Audio
{
    [Serializable]
    public class LocSheet
    {
        public List<LocItem> LocItems;
    }
}
