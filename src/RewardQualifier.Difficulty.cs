/// <summary>
/// RewardQualifier's difficulty filter: the difficulties at which the reward may be given.
/// </summary>
public partial class RewardQualifier
{
    public EDifficultyCondition difficultyConditions;
}
