/// <summary>
/// A UI element that reports its BehaviourDisplayTypes.
/// </summary>
public interface IMissionEmphasizedUIElement
{
    public BehaviourDisplayTypes BehDisplayTypes { get; }
}
