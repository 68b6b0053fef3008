/*
 * At game end, counts one finished run when the player's alloys plus the mission earnings reach
 * the required total.
 */
using SYSALIN.Client.Player;
using SYSALIN.Game;
using SYSALIN.Space;

public class PlayerMetricFinishRunAlloys : PlayerMetric
{
    public bool SurvivalNeeded;

    public override void OnLoad()
    {
        GameEvents.OnGameEnding -= OnGameEnding;
        GameEvents.OnGameEnding += OnGameEnding;
    }

    public override void OnUnload()
    {
        GameEvents.OnGameEnding -= OnGameEnding;
    }

    public void OnGameEnding()
    {
        // When SurvivalNeeded is set, a run without an escort does not count.
        if (!GameSetup.Instance.hasEscorted && SurvivalNeeded)
            return;

        PlayerController playerController = GetPlayerController();

        if (playerController == null)
            return;

        int playerAlloysAmount = playerController.OwnedPartOfAlloys;
        int remainOfAlloys = PlayerSpaceCraft.Local.AlloyCollection.Amount;

        int earned = playerAlloysAmount + remainOfAlloys;

        // The total is the player's owned share plus the local ship's remaining alloys plus
        // missionEarn truncated to int; e.g. 30, 10 and 15.7 give 55, which passes when the needed
        // number is 55 or less.
        bool runWorthConcluding = earned + (int)GameSetup.Instance.missionEarn >= PlayersHelper.NUMBER_OF_NEEDED_ALLOYS;

        if (runWorthConcluding)
            AddProgress(1);
    }
}
