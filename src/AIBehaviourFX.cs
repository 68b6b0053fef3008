/*
 * Binds an effect component to the AI behaviour of type T on the same GameObject, filling ai from
 * the object when unset and looking Behaviour up once in Awake by its type.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class AIBehaviourFX<T> : MonoBehaviour where T : Gameplay.NPC.AI.BaseBehaviour
{
    [SerializeField]
    public Gameplay.NPC.AI.NpcAI ai = null;

    public T Behaviour;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset()
    {
        ai = GetComponent<Gameplay.NPC.AI.NpcAI>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void Awake()
    {
        if (ai == null)
            ai = GetComponent<Gameplay.NPC.AI.NpcAI>();

        // Casting a null lookup result gives null, which is why AIChargeUpFX checks Behaviour
        // before using it.
        Behaviour = (T)ai.GetBehaviour(typeof(T));
    }
}
