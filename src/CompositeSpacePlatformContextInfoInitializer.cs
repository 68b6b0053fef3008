/*
 * Adds each context-info interactable of a newly added node to the interactables collection of the
 * platform's seeded context-info object.
 */
using Gameplay.Defects;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformContextInfoInitializer : CompositeSpacePlatformInitializer
{
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CompositeSpacePlatformContextInfoInitializer(CompositeSpacePlatform platform) 
   {
      SpacePlatform = platform;
      Initialize();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public override void PlatformNodeAdded(CompositeSpacePlatformNode node)
   {
      ConfigureContextInfoUsers(node.GetContextInfoUser());
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ConfigureContextInfoUsers(SYSALIN.Client.Player.Interactions.AbstractInteractable[] contextInfoUsers)
   {
      foreach (var contextInfoUser in contextInfoUsers)
      {
         // The context-info object is looked up once per interactable. When it is null, the ?.
         // skips the whole Add, so that interactable is not recorded.
         SpacePlatform.SelectNodesToSpawnWith.GetContextInfo(SpacePlatform)?.GetInteractables().Add(contextInfoUser);
      }
   }
}
