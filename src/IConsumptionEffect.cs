
/// <summary>
/// Implemented by effects that run through a single call, OnConsume.
/// </summary>
public interface IConsumptionEffect
{
    void OnConsume();
}
