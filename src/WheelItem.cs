/// <summary>
/// One choice on a wheel menu; choosing it carries it out.
/// </summary>
public interface WheelItem
{
    void Select();
}
