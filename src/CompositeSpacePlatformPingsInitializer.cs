/*
 * Adds every pingable item of a newly added node to the pingable-items collection held by the
 * platform's seeded pings object.
 */
using UI.Ping;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformPingsInitializer : CompositeSpacePlatformInitializer
{
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CompositeSpacePlatformPingsInitializer(CompositeSpacePlatform platform) 
   {
      SpacePlatform = platform;
      Initialize();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public override void PlatformNodeAdded(CompositeSpacePlatformNode node)
   {
      ConfigurePingableItems(node.GetPingableItems());
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigurePingableItems(PingableItem[] pingableItems)
   {
      foreach (var pingItem in pingableItems)
      {
         // The pings object is looked up once per item, and when it is null that item is not
         // added.
         SpacePlatform.SelectNodesToSpawnWith.GetPings(this.SpacePlatform)?.GetPingableItems().Add(pingItem);
      }
   }
}
