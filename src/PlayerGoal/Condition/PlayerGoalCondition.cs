namespace PlayerGoal.Condition
{
    /// <summary>
    /// Base of the conditions of a player goal that the editor's pickers list
    /// (TypeHelper.GetPlayerGoalTypes).
    /// </summary>
    public abstract class PlayerGoalCondition
    {
    }
}
