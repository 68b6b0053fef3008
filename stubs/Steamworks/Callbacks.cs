// Stand-in for Steamworks.NET (Steamworks): callback registration and the callback structs that src names.
using System;

namespace Steamworks
{
    /// <summary>
    /// A registered handler for one kind of Steam callback. With Steam not running none arrives;
    /// the handler stays registered until Dispose or Unregister.
    /// </summary>
    public sealed class Callback<T> : IDisposable where T : struct
    {
        public delegate void DispatchDelegate(T param);

        private DispatchDelegate func;

        public Callback(DispatchDelegate func, bool bGameServer = false)
        {
            IsGameServer = bGameServer;
            Register(func);
        }

        public bool IsGameServer { get; }

        public bool IsRegistered => func != null;

        public static Callback<T> Create(DispatchDelegate func)
        {
            return new Callback<T>(func);
        }

        public void Register(DispatchDelegate func)
        {
            this.func = func ?? throw new ArgumentNullException(nameof(func));
        }

        public void Unregister()
        {
            func = null;
        }

        public void Dispose()
        {
            Unregister();
        }
    }

    /// <summary>
    /// The answer to GetAuthTicketForWebApi.
    /// </summary>
    public struct GetTicketForWebApiResponse_t
    {
        public HAuthTicket m_hAuthTicket;
        public EResult m_eResult;
        public int m_cubTicket;
        public byte[] m_rgubTicket;
    }
}
