using System;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The AI of one NPC. It holds the behaviours in priority order (the last one is the default,
    /// as BehIdle), routes each command to the first behaviour that accepts it, ticks the active
    /// behaviour on the owner and falls back to the default when it completes, keeps the data the
    /// behaviours and actions share, and syncs the active behaviour to the other clients.
    /// </summary>
    public partial class NpcAI : MonoBehaviourPun, IPunObservable, IPunSplitSerialize
    {
        /// <summary>
        /// Behaviours in priority order; the last one is the default that never completes.
        /// </summary>
        [SerializeReference]
        public List<BaseBehaviour> behaviours = new List<BaseBehaviour>();

        /// <summary>
        /// Data shared by the behaviours and actions, one entry per type.
        /// </summary>
        [SerializeReference]
        public List<BaseData> sharedData = new List<BaseData>();

        [NonSerialized]
        private bool initialized;

        [NonSerialized]
        private BaseCommand routedCommand;

        public BaseBehaviour ActiveBehaviour { get; private set; }

        public BaseBehaviour CurrentBeh => ActiveBehaviour;

        /// <summary>
        /// The command that made the active behaviour start; null while the default runs.
        /// </summary>
        public BaseCommand CurrentCommand { get; private set; }

        private BaseBehaviour DefaultBehaviour => behaviours.Count > 0 ? behaviours[behaviours.Count - 1] : null;

        /// <summary>
        /// Only the owner decides; the other clients read the state it writes.
        /// </summary>
        public bool AmOwner => photonView == null || photonView.IsMine;

        public event Action<BaseBehaviour> OnAIBehaviourChanged;

        public virtual void Awake()
        {
            Initialize();
        }

        /// <summary>
        /// Binds every behaviour to this AI and starts the default one. Runs once.
        /// </summary>
        private void Initialize()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;

            if (OrbitObject != null)
            {
                OrbitObject.DamageReceived += OnDamageReceived;
            }
            for (int i = 0; i < behaviours.Count; i++)
            {
                BindBehaviour(behaviours[i], i);
            }
            SwitchBehaviour(DefaultBehaviour);
        }

        private void BindBehaviour(BaseBehaviour behaviour, int index)
        {
            behaviour.ai = this;
            behaviour.Index = index;
            behaviour.Initialize(this);
        }

        public void AddNewBehaviour(BaseBehaviour behaviour, int index)
        {
            InsertBehaviour(index, behaviour);
        }

        /// <summary>
        /// Puts a behaviour at the given priority (0 first); it is bound to this AI at once when
        /// the AI already runs.
        /// </summary>
        public void InsertBehaviour(int index, BaseBehaviour behaviour)
        {
            behaviours.Insert(index, behaviour);
            for (int i = 0; i < behaviours.Count; i++)
            {
                behaviours[i].Index = i;
            }
            if (initialized)
            {
                BindBehaviour(behaviour, index);
            }
        }

        public BaseBehaviour GetBehaviour(Type type)
        {
            return behaviours.Find(type.IsInstanceOfType);
        }

        /// <summary>
        /// Offers the command to the behaviours in priority order; the first that accepts it becomes
        /// the active behaviour. False when none takes it.
        /// </summary>
        public bool ExecuteCommand(BaseCommand command)
        {
            // A behaviour may hand the command it is offered back to the AI (command.ExecuteOn);
            // that inner call takes no part, so the routing does not run in circles.
            if (command == routedCommand)
            {
                return false;
            }
            Initialize();
            BaseCommand outer = routedCommand;
            routedCommand = command;
            try
            {
                foreach (BaseBehaviour behaviour in behaviours)
                {
                    if (behaviour.TryActivateBehaviour(command))
                    {
                        PreviousCommand = CurrentCommand;
                        CurrentCommand = command;
                        SwitchBehaviour(behaviour);
                        OnCommandExecuted?.Invoke(command);
                        return true;
                    }
                }
                return false;
            }
            finally
            {
                routedCommand = outer;
            }
        }

        /// <summary>
        /// Gives the AI a command; the owner carries it out.
        /// </summary>
        public void SendCommand(BaseCommand command)
        {
            ExecuteCommand(command);
        }

        /// <summary>
        /// Drops the current command and goes back to the default behaviour.
        /// </summary>
        public void CancelCurrentCommand()
        {
            CurrentCommand = null;
            SwitchBehaviour(DefaultBehaviour);
        }

        private void SwitchBehaviour(BaseBehaviour next)
        {
            BaseBehaviour previous = ActiveBehaviour;
            previous?.OnBehaviourEnd();
            previous?.OnDisable();
            ActiveBehaviour = next;
            if (next != null)
            {
                next.StartTime = Time.time;
                next.IsComplete = false;
            }
            next?.OnEnable();
            next?.OnBehaviourStart();
            if (previous != next)
            {
                PreviousBehaviour = previous;
                OnAIBehaviourChanged?.Invoke(next);
            }
        }

        /// <summary>
        /// One step of the AI: the active behaviour runs, and once it is completed the command is
        /// done and the default behaviour takes over.
        /// </summary>
        private void Tick()
        {
            Initialize();
            if (ActiveBehaviour == null)
            {
                SwitchBehaviour(DefaultBehaviour);
                if (ActiveBehaviour == null)
                {
                    return;
                }
            }
            // A behaviour updated from outside (the jump) runs through RunUpdate while the AI may
            // drive it; its own Tick is not meant to be called.
            if (ActiveBehaviour is IExternallyUpdateable external)
            {
                if (external.ShouldExternallyUpdate)
                {
                    external.RunUpdate();
                }
            }
            else
            {
                ActiveBehaviour.Tick();
            }
            if (ActiveBehaviour != DefaultBehaviour && (ActiveBehaviour.IsComplete || ActiveBehaviour.IsCompleted()))
            {
                CurrentCommand = null;
                SwitchBehaviour(DefaultBehaviour);
            }
        }

        public virtual void Update()
        {
            if (AmOwner)
            {
                Tick();
                TickMovement();
            }
        }

        [NonSerialized]
        private int movementTicks = -1;

        /// <summary>
        /// The movement controller steps once per deterministic tick that has passed, so every
        /// peer moves the NPC by the same steps whatever its frame rate.
        /// </summary>
        private void TickMovement()
        {
            if (MovementController == null)
            {
                return;
            }
            if (MovementController.AI != this)
            {
                MovementController.AI = this;
                MovementController.Transform ??= transform;
                MovementController.RegisterStats(this);
            }
            int elapsed = DeterministicTickRate.ElapsedTicks;
            if (movementTicks < 0)
            {
                movementTicks = elapsed;
            }
            while (movementTicks < elapsed)
            {
                MovementController.Tick();
                movementTicks++;
            }
        }

        /// <summary>
        /// Returns the shared data of type T, creating it when missing.
        /// </summary>
        public T GetSharedData<T>() where T : BaseData, new()
        {
            T data = GetSharedPreassignedData<T>();
            if (data == null)
            {
                data = new T();
                sharedData.Add(data);
            }
            return data;
        }

        /// <summary>
        /// Returns the shared data of type T that was assigned beforehand, or null.
        /// </summary>
        public T GetSharedPreassignedData<T>() where T : BaseData
        {
            foreach (BaseData data in sharedData)
            {
                if (data is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public void OnDestroy()
        {
            if (orbitObject != null)
            {
                orbitObject.DamageReceived -= OnDamageReceived;
            }
            foreach (BaseBehaviour behaviour in behaviours)
            {
                behaviour.OnDestroy();
            }
        }

        /// <summary>
        /// The owner writes the active behaviour's index and then that behaviour's state.
        /// </summary>
        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            stream.SendNext(ActiveBehaviour != null ? ActiveBehaviour.Index : -1);
            ActiveBehaviour?.WriteData(stream, info);
        }

        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            int index = (int)stream.ReceiveNext();
            BaseBehaviour next = index >= 0 && index < behaviours.Count ? behaviours[index] : null;
            if (next != ActiveBehaviour)
            {
                SwitchBehaviour(next);
            }
            if (next != null)
            {
                next.ReadData(stream, info);
                next.lastReceivedServerTime = System.Math.Max(next.lastReceivedServerTime, info.SentServerTime);
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                WriteData(stream, info);
            }
            else
            {
                ReadData(stream, info);
            }
        }
    }
}
