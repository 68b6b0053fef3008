/// <summary>
/// Four long time values grouped in a plain value-type struct.
/// </summary>
public struct Times
{
    public long time1;
    public long time2;
    public long time3;
    public long time4;
};
