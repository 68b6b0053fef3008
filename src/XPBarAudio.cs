/*
 * Serializable delayed audio cues for back and front XP bar moves and source display.
 */
using System;

[Serializable]
public partial class XPBarAudio
{
    public DelayedAudio BackXPBarMove;
    public DelayedAudio FrontXPBarMove;
    public DelayedAudio XPSourceDisplayed;
}
