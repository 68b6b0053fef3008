/*
 * Sorts sector objects into this category when they implement IBaseObject.
 */
using SYSALIN.Utils;

public class BaseCategory : SectorObjectCategory<IBaseObject>
{
   public override bool IsInCategory(object obj)
   {
      return obj is IBaseObject;
   }
}
