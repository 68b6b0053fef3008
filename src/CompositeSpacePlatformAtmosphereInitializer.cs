/*
 * For each node added to the platform, hooks every room's Agitation so that each emission adds 1
 * to the hardware amount from the platform's seeded selection.
 */
using System.Linq;
using SYSALIN.Objects;
using Gameplay.Atmosphere;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformAtmosphereInitializer : CompositeSpacePlatformInitializer
{
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CompositeSpacePlatformAtmosphereInitializer(CompositeSpacePlatform compositeWreck)
   {
      this.SpacePlatform = compositeWreck;
      Initialize();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public override void PlatformNodeAdded(CompositeSpacePlatformNode node)
   {
      ConfigureRooms(node.GetRooms());
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigureRooms(Room[] rooms)
   {
      foreach (var room in rooms.ToArray())
      {
         // The hardware amount is looked up on each emission, not once at subscription, and a null
         // result skips that increment.
         room.Agitation.Subscribe(_ => SpacePlatform.SelectNodesToSpawnWith.GetHardwareAmount(this.SpacePlatform)?.AddAmount(1));
      }
   }
}
