/// <summary>
/// A slot that holds an asset by its GUID and hands the asset back.
/// </summary>
public interface IIndexedGUIDUnion
{
    T Get<T>() where T : class;
}
