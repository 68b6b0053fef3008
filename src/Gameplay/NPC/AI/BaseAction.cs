using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Photon.Pun;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// One step run by a behaviour; its state is written by the owner and read by every client
    /// through Photon.
    /// </summary>
    [System.Serializable]
    public abstract partial class BaseAction : IPunSplitSerialize
    {
        /// <summary>
        /// Runtime only; position of this action, so it can be matched up again across clients.
        /// </summary>
        [System.NonSerialized]
        public int Index;
        
        public NpcAI            ai;
        /// <summary>
        /// Shared data entries that the action fetches through GetSharedData.
        /// </summary>
        public List<BaseData>   FetchedData;

        /// <summary>
        /// Where the action stands; the action sets it as it runs.
        /// </summary>
        [System.NonSerialized]
        public ActionState State;

        /// <summary>
        /// Set when the action has work to do on its next tick; the action clears it once done.
        /// </summary>
        [System.NonSerialized]
        public bool mustUpdate;


        public NpcAI   AI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ai;
            }
        }

        /// <summary>
        /// The object and transform of the AI that runs the action.
        /// </summary>
        public UnityEngine.GameObject gameObject => ai != null ? ai.gameObject : null;

        public UnityEngine.Transform transform => ai != null ? ai.transform : null;

        public bool    AmOwner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ai != null && ai.AmOwner;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize( NpcAI ai )
        {
            this.ai = ai;
        }

        /// <summary>
        /// The behaviour that runs this action; null when none was given.
        /// </summary>
        [System.NonSerialized]
        public BaseBehaviour Behaviour;

        /// <summary>
        /// Binds the action to the AI on behalf of the behaviour that runs it.
        /// </summary>
        public void Initialize( NpcAI ai, BaseBehaviour behaviour )
        {
            Behaviour = behaviour;
            Initialize(ai);
        }
        
        /// <summary>
        /// Returns shared data of type T, and may create it when missing, which the new()
        /// constraint allows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetSharedData<T>() where T : BaseData, new()
        {
            return ai.GetSharedData<T>();
        }
        
        /// <summary>
        /// Like GetSharedData, but without new() it cannot create the data, so the data has to be
        /// assigned beforehand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetSharedPreassignedData<T>() where T : BaseData
        {
            return ai.GetSharedPreassignedData<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnActionEnd()
        {
        }

        /// <summary>
        /// Called repeatedly while the action runs; IsDone tells when the action has finished.
        /// </summary>
        public abstract void Tick();

        public abstract bool IsDone();
        public virtual void Reset() { }

        /// <summary>
        /// write out all state to be sent to all clients
        /// </summary>
        public virtual void WriteData( PhotonStream stream, PhotonMessageInfo info ) { }

        /// <summary>
        /// read in all the written state. Is called by all clients
        /// </summary>
        public virtual void ReadData( PhotonStream stream, PhotonMessageInfo info ) { }
    }
}
