namespace SYSALIN.Network
{
    /// <summary>
    /// The networked callbacks that listeners name by type (see <see cref="RPCListener{TCallback}"/>).
    /// </summary>
    public static partial class NetworkNames
    {
        /// <summary>
        /// Sent on every client when a chair's seat is taken or freed (the chair's ownership
        /// change, which every client sees).
        /// </summary>
        public readonly struct Rpc_OnToggleDialogueChairCallback : IChairRpcCallback
        {
            public Rpc_OnToggleDialogueChairCallback(ChairBase chair, bool occupied)
            {
                Chair = chair;
                Occupied = occupied;
            }

            public ChairBase Chair { get; }

            /// <summary>
            /// True when the seat was taken, false when it was freed.
            /// </summary>
            public bool Occupied { get; }
        }
    }

    /// <summary>
    /// A networked callback about one chair's seat.
    /// </summary>
    public interface IChairRpcCallback
    {
        ChairBase Chair { get; }

        bool Occupied { get; }
    }
}
