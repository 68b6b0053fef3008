/*
 * Counts, once, sitting in a takeover chair whose host module's rarity passes a flags test against
 * ModRarity. Chair events keep currentChair up to date. Occupying a chair or inserting a carryable
 * re-evaluates it.
 */
using SYSALIN.Ship.Object;
using Gameplay.Carryables;

public class PlayerMetricSitInModdedWeapon : PlayerMetric
{
    //If you want to accept more tiers in metric, you should make this a set
    public RarityType ModRarity;
    public TakeoverChair currentChair;
    
    public override void OnLoad()
    {
        TakeoverChair.OnChairOccupied -= OnChairOccupied;
        TakeoverChair.OnChairOccupied += OnChairOccupied;
        TakeoverChair.OnChairFreed -= OnChairFreed;
        TakeoverChair.OnChairFreed += OnChairFreed;
    }
    
    public void OnChairFreed(ChairBase chair)
    {
        currentChair = null;
    }

    public override void OnUnload()
    {
        TakeoverChair.OnChairOccupied -= OnChairOccupied;
        TakeoverChair.OnChairFreed -= OnChairFreed;
    }

    public void OnChairOccupied(ChairBase chair)
    {
        // A chair that is not a TakeoverChair leaves currentChair null, so evaluation stops at
        // once.
        currentChair = chair as TakeoverChair;
        EvaluateCurrentModule();
    }

    public void EvaluateCurrentModule()
    {
        if (currentChair == null) return;

        // Modules whose rarity fails the flags test against ModRarity end here.
        if (!com.spacepuppy.St.EnumHelper.FlagsHasFlag(ModRarity, currentChair.HostModule.CarryGraph.Es.RarityType))
        {
            return;
        }
        
        // Progress caps at one: once it is positive, later qualifying seats add nothing.
        if (progress <= 0)
            AddProgress(1);
    }

    public void CarryableInsertedInSocket(ICarryablesSocket socket, SYSALIN.Game.Player.Player player, SYSALIN.Objects.CarryableObject carryable)
    {
        EvaluateCurrentModule();
    }
}
