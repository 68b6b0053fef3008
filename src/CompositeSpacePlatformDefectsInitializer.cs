/*
 * Registers every defect of each newly added node with the glitches tracker from the platform's
 * seeded selection.
 */
using Gameplay.Defects;
using System.Runtime.CompilerServices;

public class CompositeSpacePlatformDefectsInitializer : CompositeSpacePlatformInitializer
{
   [MethodImpl(MethodImplOptions.NoInlining)]
   public CompositeSpacePlatformDefectsInitializer(CompositeSpacePlatform platform) 
   {
      SpacePlatform = platform;
      Initialize();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public override void PlatformNodeAdded(CompositeSpacePlatformNode node)
   {
      TrackDefects(node.GetDefects());
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void TrackDefects(Defect[] defects)
   {
      foreach (var defect in defects)
      {
         // A null tracker makes the ?. skip Track, so the defect is dropped without any error.
         SpacePlatform.SelectNodesToSpawnWith.GetGlitches(this.SpacePlatform)?.Track(defect);
      }
   }
}
