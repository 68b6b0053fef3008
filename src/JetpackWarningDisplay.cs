/*
 * Shows the jetpack warning when the local player's atmospheric tracker enters space and hides it
 * when the tracker leaves; other environmental objects are ignored. The static environment hooks
 * made in Start are removed in OnDestroy.
 */
using System.Collections.Generic;
using SYSALIN.Game.Player;
using SYSALIN.Ship;
using UnityEngine;
using UnityEngine.UIElements;

public class JetpackWarningDisplay : HUDElement
{
    public readonly Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements = new Dictionary<VisualElement, IVisualElementScheduledItem>();
    
    public void Start()
    {
        //Register events
        LocalPlayerEnvironmentalCalculator.RegisterToObjectEnteredSpace(OnObjectEnteredSpace);
        // These are registered in Start, so space changes that happen before Start are not seen.
        LocalPlayerEnvironmentalCalculator.RegisterToObjectLeftSpace(OnObjectLeftSpace);
    }


    public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
    {
        if (environmentalObject is CharacterAtmosphericDataTracker)
        {
            //No need to check if the jetpack is active, since the player can only exit the ship with jetpack.
            this.Show();
        }
    }

    public void OnObjectLeftSpace(IEnvironmentalObject environmentalObject)
    {
        if(environmentalObject is CharacterAtmosphericDataTracker)
            this.Hide();
    }

    public void Show()
    {
    }
    
    public void Hide()
    {
    }

    public void OnDestroy()
    {
        LocalPlayerEnvironmentalCalculator.UnRegisterFromObjectEnteredSpace(OnObjectEnteredSpace);
        LocalPlayerEnvironmentalCalculator.UnRegisterFromObjectLeftSpace(OnObjectLeftSpace);
    }
}
