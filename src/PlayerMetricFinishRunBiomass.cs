/*
 * At game end, counts one finished run when the player's owned biomass exceeds a threshold or the
 * biomass category was already marked passed.
 */
using SYSALIN.Client.Player;
using SYSALIN.Game;
using SYSALIN.Space;

public class PlayerMetricFinishRunBiomass : PlayerMetric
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
        if (!GameSetup.Instance.hasEscorted && SurvivalNeeded)
            return;

        PlayerController playerController = GetPlayerController();

        if (playerController == null)
            return;

        int playerBiomassAmount = playerController.OwnedPartOfBiomass;

        bool categoryPassed = MetricsController.Instance.CategoryPassed(PlayerMetricCategory.Biomass);

        // The passed flag is read before it is removed, so a category pass carries into this
        // ending only, unless it is marked again.
        MetricsController.Instance.PassedCategories.Remove(PlayerMetricCategory.Biomass);

        // The comparison is strictly greater, so owning exactly the threshold amount counts only
        // with the category pass.
        if (playerBiomassAmount > PlayersHelper.MIN_AMOUNT_BIOMASS_FOR_BACKGROUND_GALLERY_UNLOCK || categoryPassed)
            AddProgress(1);
    }
}
