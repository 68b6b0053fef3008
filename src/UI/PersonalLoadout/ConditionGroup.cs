using System;
using System.Collections.Generic;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// Conditions that must all hold; an empty group holds.
  /// </summary>
  [Serializable]
  public class ConditionGroup
  {
    public List<Func<bool>> Conditions = new List<Func<bool>>();

    public bool Evaluate()
    {
      foreach (Func<bool> condition in Conditions)
      {
        if (condition != null && !condition())
        {
          return false;
        }
      }
      return true;
    }
  }
}
