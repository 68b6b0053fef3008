/*
 * Binds an effect component to one action in the NPC's AI personality. Awake fills ai from the
 * same GameObject if the inspector left it unset, then takes the action at actionIndex and casts
 * it to T, so subclasses can use Action once Awake has run.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class AIActionFX<T> : MonoBehaviour where T : Gameplay.NPC.AI.BaseAction
{
    [SerializeField]
    public Gameplay.NPC.AI.NpcAI ai = null;

    [SerializeField]
    public int actionIndex = 0;

    public T Action;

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

        // An actionIndex outside the actions list throws here, and an action that is not a T
        // throws InvalidCastException.
        Action = (T)ai.npc.NPCData.personality.actions[actionIndex];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnEnable()
    {
    }
}
