/// <summary>
/// Pairs an ability input action with its action type, both set together by the constructor.
/// </summary>
public struct AbilityInputData
{
    public AbilityInputAction inputAction;
    public AbilityInputActionType inputActionType;

    public AbilityInputData(AbilityInputAction action, AbilityInputActionType type)
    {
        inputAction = action;
        inputActionType = type;
    }
}
