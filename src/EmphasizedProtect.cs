using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;


/// <summary>
/// Protect panel: at the end of the behaviour it rebuilds the icons as pairs, one pair per target.
/// </summary>
public class EmphasizedProtect : EmphasizedTimer
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void BehaviourEnd(MissionBehaviour missionBeh)
    {
        base.BehaviourEnd(missionBeh);

        // Two icons per active target. The loop below skips inactive or destroyed targets,
        // so the indices stay within the icon list.
        UpdateIconCount((missionBeh.params_.targets.Count(x => x != null && x.gameObject.activeSelf) * 2));

        int i = 0;
        foreach (OrbitObject target in missionBeh.params_.targets)
        {
            if (target == null || !target.gameObject.activeSelf)
                continue;
            if (target != null)
                IconList[i].SetInvisible();
            IconList[i + 1].SetDepleted();
            i += 2;
        }
    }
}
