/// <summary>
/// Receives a provider of type T through Inject.
/// </summary>
public interface IUIInjection<T>
{
    void Inject(T provider);
}
