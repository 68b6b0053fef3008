/*
 * Adds aggro to every orbit object of a newly added node, using the platform's current hardware
 * amount as the value.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using Gameplay;
using Gameplay.SpacePlatforms;
using Photon.Pun;
using UnityEngine;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformSharedAggroInitializer : CompositeSpacePlatformInitializer
{
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CompositeSpacePlatformSharedAggroInitializer(CompositeSpacePlatform platform) 
   {
      SpacePlatform = platform;
      Initialize();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public override void PlatformNodeAdded(CompositeSpacePlatformNode node)
   {
      ConfigureAggro(node.GetOrbitObject());
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigureAggro(OrbitObject[] orbitObjects)
   {
      foreach (var orbitObject in orbitObjects)
      {
         // The amount is read when the node is added. Because this initializer subscribes after
         // the power initializer in SimulateGeneration, the power initializer has already handled
         // the same node. GetValueOrDefault supplies the default when no amount is available.
         orbitObject.AddAggro(SpacePlatform.SelectNodesToSpawnWith.GetHardwareAmount(this.SpacePlatform).GetValueOrDefault());
      }
   }
}
