using System;
using System.Collections.Generic;
using SYSALIN.Ship.Object;
using UnityEngine;

public partial class HUD_TextPrinterEffect
{
    /// <summary>
    /// The lifeforms a boot message speaks of: the one that died and the fates of its killer.
    /// </summary>
    public class PrintLifeforms
    {
        public ILifeform Dying;
        public LifeformFates Killer;
    }

    public readonly PrintLifeforms Lifeforms = new PrintLifeforms();

    /// <summary>
    /// Set once a message given to Play has printed to its end; the caller clears it before the
    /// next one.
    /// </summary>
    public bool isFinished;

    /// <summary>
    /// Lines printed after a message when the caller asks for the death and faith lines.
    /// </summary>
    [SerializeField]
    public List<string> deathAndFaithLines = new List<string>();

    /// <summary>
    /// Prints the message with its own settings (the defaults when it has none), then marks the
    /// printer finished and calls the callback.
    /// </summary>
    public void Play(HUD_TextPrintMessage message, Action callback = null, bool addDeathAndFaithMessage = false)
    {
        isFinished = false;
        var text = message != null ? message.Text.String : string.Empty;
        if (addDeathAndFaithMessage && deathAndFaithLines.Count > 0)
        {
            text += "\n" + string.Join("\n", deathAndFaithLines);
        }

        Run(text ?? string.Empty, () =>
        {
            isFinished = true;
            callback?.Invoke();
        }, message != null ? message.Settings : null);
    }
}
