/*
 * Registers each added node's power propagators and then its providers with the platform's seeded
 * power-bay hardware. A propagator that is a VentModule also adds 20 to the shared hardware
 * amount, which the atmosphere and aggro initializers also use. Provider registration is wrapped
 * so that an exception for one provider is logged and the remaining providers still register.
 */
using System;
using SYSALIN.Ship.Modules;
using Gameplay.Power;
using UnityEngine;
using UnityEngine.Serialization;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformPowerInitializer : CompositeSpacePlatformInitializer
{
   public int depth = 0;
   
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CompositeSpacePlatformPowerInitializer(CompositeSpacePlatform platform) 
   {
      SpacePlatform = platform;
      Initialize();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public override void PlatformNodeAdded(CompositeSpacePlatformNode node)
   {
      ConfigurePropagators(node.GetPropagators());
      ConfigureProviders(node.GetProviders());
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigurePropagators(PowerPropagator[] nodePropagators)
   {
      foreach (var propagator in nodePropagators)
      {
         ConfigurePropagator(propagator);
      }
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigurePropagator(PowerPropagator propagator)
   {
      if (propagator is VentModule)
      {
         // For example, a node with two vent modules raises the hardware amount by 40.
         SpacePlatform.SelectNodesToSpawnWith.GetHardwareAmount(this.SpacePlatform)?.AddAmount(20);
      }

      // Vent modules are still registered as ordinary propagators after the amount is raised.
      SpacePlatform.SelectNodesToSpawnWith.GetPowerBayHardware(this.SpacePlatform)?.AddPropagator(propagator);
   }
   
   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigureProviders(PowerProvider[] nodeProviders)
   {
      foreach (var provider in nodeProviders)
      {
        ConfigureProvider(provider);
      }
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigureProvider(PowerProvider provider)
   {
      // Catching here keeps the loop in ConfigureProviders going past a failing provider. The
      // second log passes the provider's GameObject as context so it can be selected from the
      // Console.
      try
      {
         SpacePlatform.SelectNodesToSpawnWith.GetPowerBayHardware(this.SpacePlatform)?.AddProvider(provider);
      }
      catch(Exception e)
      {
         Debug.LogError(e.ToString());
         Debug.LogError("Error with spacePlaformComponent and provider=" + provider,provider.transform.gameObject);
      }
   }
}
