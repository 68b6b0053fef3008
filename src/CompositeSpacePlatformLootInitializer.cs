/*
 * Passes every loot spawn location of a newly added node to the platform's seeded loot object
 * through WithLocation.
 */
using Gameplay.Loot;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformLootInitializer : CompositeSpacePlatformInitializer
{
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CompositeSpacePlatformLootInitializer(CompositeSpacePlatform platform) 
   {
      SpacePlatform = platform;
      Initialize();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public override void PlatformNodeAdded(CompositeSpacePlatformNode node)
   {
      ConfigureLootSpawnLocations(node.GetLootSpawnLocations());
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigureLootSpawnLocations(LootSpawnLocation[] lootSpawnLocations)
   {
      foreach (var loot in lootSpawnLocations)
      {
         // The return value of WithLocation is discarded. A null loot object makes the ?. skip the
         // location entirely.
         SpacePlatform.SelectNodesToSpawnWith.GetLoot(this.SpacePlatform)?.WithLocation(loot);
      }
   }
}
