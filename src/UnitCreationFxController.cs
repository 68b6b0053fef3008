/*
 * Keeps one line effect per target position, cloning the first effect when more are needed and
 * stopping the rest.
 */
using System.Collections.Generic;

using UnityEngine;
using Gameplay.NPC.AI;

public class UnitCreationFxController : MonoBehaviour
{
  public List<UnitCreationFx> UnitCreationFxs = new();
  public NpcAI NpcAI;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void SetUpLaserGuidelines(List<Vector3> positions)
  {
    if (UnitCreationFxs.Count < positions.Count)
    {
      for (int i = UnitCreationFxs.Count; i < positions.Count; i++)
      {
        // Clones are parented to this transform; the list needs at least one entry to copy from,
        // and it never shrinks.
        var newUnitLaser = Instantiate(UnitCreationFxs[0], transform);
        UnitCreationFxs.Add(newUnitLaser);
      }
    }

    for (int i = 0; i < UnitCreationFxs.Count; i++)
    {
      // Example: five effects and two positions play indices 0 and 1 and stop 2 to 4.
      if (i >= positions.Count)
      {
        UnitCreationFxs[i].StopEffect();
        continue;
      }

      var unitCreationFx = UnitCreationFxs[i];
      unitCreationFx.PlayEffect(NpcAI.OrbitObject, positions[i]);
    }
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Disable()
  {
    foreach (var unitCreationFx in UnitCreationFxs)
    {
      unitCreationFx.StopEffect();
    }
  }
}
