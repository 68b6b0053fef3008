/// <summary>
/// An amount of one store currency, named by its reference (CurrencyData.Prefix and its number).
/// </summary>
public class StoreCurrency
{
    public string CurrencyReference;
    public long Amount;
}

/// <summary>
/// Names of the store currencies.
/// </summary>
public static class CurrencyData
{
    public const string Prefix = "currency_";
}

/// <summary>
/// How a value is changed: added to, taken from, or replaced.
/// </summary>
public enum ValueOperation
{
    Add,
    Subtract,
    Set
}
