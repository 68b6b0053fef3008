/*
 * Exchange kinds; None is zero and BlankBox takes the lowest bit.
 */
namespace ResourceAssets
{
    public enum ItemExchangeType
    {
        None = 0,
        BlankBox = 1 << 0
    }
}
