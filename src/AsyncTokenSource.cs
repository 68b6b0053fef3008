using System;
using System.Threading;

/// <summary>
/// A cancellation source linked to an outer token (such as an object's destroy token): it is
/// cancelled when that token is, or when Cancel is called.
/// </summary>
public class AsyncTokenSource : IDisposable
{
    private readonly CancellationTokenSource source;

    public AsyncTokenSource(CancellationToken outer)
    {
        source = CancellationTokenSource.CreateLinkedTokenSource(outer);
    }

    public CancellationToken Token => source.Token;

    public bool IsCancelled => source.IsCancellationRequested;

    public void Cancel()
    {
        source.Cancel();
    }

    public void Dispose()
    {
        source.Dispose();
    }
}
