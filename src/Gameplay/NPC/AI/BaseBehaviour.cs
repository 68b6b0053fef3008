using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Photon.Pun;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A high-level NPC state whose actions run under it; owner state is synced to all players.
    /// </summary>
    [System.Serializable]
    public abstract partial class BaseBehaviour : IPunSplitSerialize
    {
        /// <summary>
        /// Runtime only; filled at run time rather than saved with the asset.
        /// </summary>
        [System.NonSerialized]
        public List<BaseAction> Actions;
        public NpcAI         ai;

        [System.NonSerialized]
        public int Index;

        /// <summary>
        /// Set by the behaviour once it has nothing more to do.
        /// </summary>
        [System.NonSerialized]
        public bool IsComplete;

        public NpcAI AI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ai;
            }
        }
        
        public bool  AmOwner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ai != null && ai.AmOwner;
            }
        }
        
        /// <summary>
        /// The NPC state reported while this behaviour is active.
        /// </summary>
        public abstract NPCState State { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize( NpcAI ai )
        {
            this.ai = ai;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEnable()
        {
        }

        public abstract void Tick();
        public abstract bool IsCompleted();

        /// <summary>
        /// will be called in order of priority
        /// </summary>
        /// <returns>wether to stop evaluating further</returns>
        public abstract bool TryActivateBehaviour( BaseCommand command );
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetSharedData<T>() where T : BaseData, new()
        {
            return ai.GetSharedData<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBehaviourStart()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBehaviourEnd()
        {
        }

        /// <summary>
        /// The return value tells whether the behaviour handled the signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HandleSignal( BaseSignal signal )
        {
            return default;
        }

        /// <summary>
        /// write out all state to be sent to all clients
        /// </summary>
        public virtual void WriteData( PhotonStream stream, PhotonMessageInfo info ) { }

        /// <summary>
        /// read in all the written state. Is called by all clients
        /// </summary>
        public virtual void ReadData( PhotonStream stream, PhotonMessageInfo info ) { }

        /// <summary>
        /// OnDestroy and OnDisable give subclasses a point to release what they applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDestroy()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDisable()
        {
        }
    }
}
