/*
 * Sorts sector objects into this category when they are OrbitObject instances.
 */
using SYSALIN.Space;

public class EffectTargetableCategory : SectorObjectCategory<OrbitObject>
{
   public override bool IsInCategory(object obj)
   {
      return obj is OrbitObject;
   }
}
