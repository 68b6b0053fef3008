/*
 * On enable, the near-sun warning lines are registered with the session's warning manager, which
 * returns a variation index. It then heats the ship and checks its temperature. Update repeats the
 * check every warningInterval seconds. Each check resets the timestamp and raises one of three
 * warning tiers tagged with the variation index. It also adds 1.5 "SUN" heat to every ship module.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using Opsive.UltimateCharacterController.Traits;

using UnityEngine;

namespace SYSALIN.Game.OrbitEffect
{
    public class NearSunOrbitEffect : AbstractOrbitEffect
    {
        [SerializeField] public float warningInterval;
		public float _timeStamp;
	    public const int HARDCODED_VARIATION_COUNT = 3;
	    public int _variationIndex;
	    
	    /// <summary>
	    /// base.OnEnable is not called, so no OrbitEffectHandler is added here.
	    /// </summary>
	    public override void OnEnable()
	    {
		    _timeStamp = UnityEngine.Time.time;

		    _variationIndex = ClientGame.Current.GameSession.WarningManager.AddNewVariationLineToWarns(
		    	NearSunWarnings.GetAllWarningVariationLines(HARDCODED_VARIATION_COUNT),
		    	HARDCODED_VARIATION_COUNT);
		    
		    // CheckAndTriggerTemperatureWarnings also adds heat, so enabling adds 1.5 twice, 3.0
		    // per module.
		    AddHeatToPlayershipLocations();
		    CheckAndTriggerTemperatureWarnings();
	    }
	    
	    public void Update()
	    {
		    // With an interval of 5 and a last check at t=10, the next check runs on the first
		    // frame at or after t=15.
		    if (UnityEngine.Time.time - _timeStamp < warningInterval)
			    return;
		    CheckAndTriggerTemperatureWarnings();
	    }

	    public void CheckAndTriggerTemperatureWarnings()
	    {
		    _timeStamp = UnityEngine.Time.time;
		    var systemHealth = ClientGame.Current.GameSession.Player.ActiveShip.Trait<SystemHealth>();
		    Debug.LogWarning($"156018860196401784980149805 {systemHealth.Temperature}");
		    // Conditions are tested in order and the first match wins: over the trigger threshold
		    // gives FireWarning0, over the overheat threshold gives FireWarning1, and above zero
		    // gives FireWarning2. At zero or below, no warning is raised.
		    if (systemHealth.Temperature > FeatureFlags.Instance.CriticalOverheatTriggerThresholdTemperature)
				ClientGame.Current.GameSession.WarningManager.AddTriggerToWarnings($"NearSunOrbitEffect-FireWarning0-{_variationIndex}");
		    else if (systemHealth.Temperature > FeatureFlags.Instance.CriticalOverheatThresholdTemperature)
				ClientGame.Current.GameSession.WarningManager.AddTriggerToWarnings($"NearSunOrbitEffect-FireWarning1-{_variationIndex}");
		    else if (systemHealth.Temperature > 0)
				ClientGame.Current.GameSession.WarningManager.AddTriggerToWarnings($"NearSunOrbitEffect-FireWarning2-{_variationIndex}");
		    AddHeatToPlayershipLocations();
	    }
	    
	    public void AddHeatToPlayershipLocations()
	    {
		    foreach (CellModule module in ClientGame.Current.GameSession.Player.ActiveShip.ShipModules)
		    {
			    module.Trait<Heat>().AddHeat("SUN", 1.5f);
		    }
	    }
    }
}
