/*
 * Base for processors that consume buffered ImpactData. ProcessEvent forwards each event to
 * ProcessImpact, which every subclass implements, and Process hands the inherited ProcessEvents a
 * limit of MAX_PRECESSED_EVENTS_SIZE, which is 5.
 */
using SYSALIN;
using SYSALIN.Input;
using SYSALIN.Space;
using DG.Tweening;
using Gameplay.Damage;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Traits;
using UnityEngine;
using UnityEngine.UIElements;

namespace BufferedEvents.Impacts
{
    public abstract class ImpactsProcessor : EventsProcessor<ImpactsProcessor,ImpactData>
    {
        public const int MAX_PRECESSED_EVENTS_SIZE = 5;
        public abstract void ProcessImpact(ImpactData impactData);

        public override void ProcessEvent(ImpactData impactData) => ProcessImpact(impactData);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Process()
        {
            ProcessEvents(MAX_PRECESSED_EVENTS_SIZE);
        }
    }
}
