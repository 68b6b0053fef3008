using System.Collections.Generic;
using Gameplay.Cryptic;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of the UI, Code and root files that run without a layout: cryptics, ...
/// </summary>
public class UiGameplayJobsTests
{
    [Fact]
    public void AKeyComboFailsOnAWrongKeyAndIsSolvedByTheWholeComboOnce()
    {
        Engine.Reset();
        var combo = new GameObject("cryptic").AddComponent<CrypticKeyCombo>();
        combo.combo = new List<AbilityInputAction> { AbilityInputAction.Up, AbilityInputAction.Left, AbilityInputAction.Right };
        int fails = 0, successes = 0;
        combo.OnFail += _ => fails++;
        combo.CompletionSuccess.AddListener(_ => successes++);

        combo.Activate();
        foreach (var key in new[] { AbilityInputAction.Up, AbilityInputAction.Down, AbilityInputAction.Up, AbilityInputAction.Left, AbilityInputAction.Right, AbilityInputAction.Up })
        {
            combo.OnAbilityInput(new AbilityInputData(key, AbilityInputActionType.Down));
        }

        Assert.Equal(1, fails);
        Assert.Equal(1, successes);
        Assert.True(combo.CompletedSuccessfully);
    }
}
