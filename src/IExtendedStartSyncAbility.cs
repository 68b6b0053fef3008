/// <summary>
/// An ability that carries extra start data as a settable object array.
/// </summary>
public interface IExtendedStartSyncAbility
{
    object[] StartData { get; set; }
}
