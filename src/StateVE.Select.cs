/// <summary>
/// Named states selected on and off as classes.
/// </summary>
public partial class StateVE
{
    public void Select(string state)
    {
        AddToClassList(state);
    }

    public void Unselect(string state)
    {
        RemoveFromClassList(state);
    }
}
