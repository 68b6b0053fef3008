using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Hears the networked callback TCallback for one chair until disposed: the handler runs with
    /// the chair when its seat is taken (or, with occupied false, when it is freed).
    /// </summary>
    public sealed class RPCListener<TCallback> : IDisposable where TCallback : IChairRpcCallback
    {
        private static event Action<TCallback> Received;

        private readonly Action<TCallback> _receive;

        public RPCListener(ChairBase chair, Action<ChairBase> handler, bool occupied = true)
        {
            _receive = callback =>
            {
                if (callback.Chair == chair && callback.Occupied == occupied)
                {
                    handler(callback.Chair);
                }
            };
            Received += _receive;
        }

        /// <summary>
        /// Hands the callback to every listener of its chair.
        /// </summary>
        public static void Send(TCallback callback)
        {
            Received?.Invoke(callback);
        }

        public void Dispose()
        {
            Received -= _receive;
        }
    }
}
