/*
 * Plays the boss spawn sound at the boss's position whenever the active boss sector changes to one
 * with a boss. A null sector or one without a boss plays nothing.
 */
using SYSALIN.Game;
using DG.DemiLib;
using FMODUnity;
using UnityEngine;



public class EmphasizedWarningsPropagator : MonoBehaviour
{
    public void Start()
    {
        //register to sector change
        BossManager.ActiveBossSectorChanged += TryPlaySectorEntryWarning;
    }

    public void OnDestroy()
    {
        BossManager.ActiveBossSectorChanged -= TryPlaySectorEntryWarning;
    }

    public void TryPlaySectorEntryWarning(GameSessionSector sector)
    {
        var boss = sector?.Boss;

        if (boss != null)
        {
            var aud = RuntimeManager.CreateInstance("event:/Bosses/Spawn_2");

            aud.set3DAttributes(RuntimeUtils.To3DAttributes(boss.BossController.transform.position));

            aud.start();
            // Releasing right after start lets FMOD free the instance once the sound finishes.
            aud.release();
        }
    }
}
