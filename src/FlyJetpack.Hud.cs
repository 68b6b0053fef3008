using UnityEngine;

/// <summary>
/// FlyJetpack as the jetpack HUD reads it: the tilt it shows, the pilot's thrust input and the
/// side thrust a dash drains.
/// </summary>
public partial class FlyJetpack
{
    /// <summary>
    /// The character's tilt against gravity on a 0 (upright) to 1 (upside down) scale, as the
    /// HUD last measured it.
    /// </summary>
    public float MultiplierN;

    /// <summary>
    /// The pilot's thrust input: RawMovement.x sideways, RawMovement.y forward, each -1 to 1.
    /// </summary>
    public JetpackCharacterInput CharacterInput => new JetpackCharacterInput(new Vector2(InputHorizontal, InputVertical));

    /// <summary>
    /// Drains the jetpack's thrust charge by the amount (never below its minimum); nothing
    /// before the charge attribute is found.
    /// </summary>
    public void DischargeSidethrust(float amount)
    {
        if (_attribute == null || amount <= 0f)
        {
            return;
        }

        _attribute.Value = Mathf.Max(_attribute.MinValue, _attribute.Value - amount);
    }

    /// <summary>
    /// The thrust input of a jetpack pilot.
    /// </summary>
    public readonly struct JetpackCharacterInput
    {
        public readonly Vector2 RawMovement;

        public JetpackCharacterInput(Vector2 rawMovement)
        {
            RawMovement = rawMovement;
        }
    }
}
