using SYSALIN.Client.Player.Interactions;
using UI.Core;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// Hands a view model to a context tooltip as its hover data; an item tooltip's locked notice becomes the lock section.
  /// </summary>
  public static class LoadoutTooltipExtensions
  {
    public static void SetContext(this TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> manipulator, ContextInfoViewModel context)
    {
      manipulator.Data = ToHoverData(context);
    }

    public static ContextHoverData ToHoverData(ContextInfoViewModel context)
    {
      var data = new ContextHoverData { ContextInfo = context };
      if (context is ItemTooltipViewModel item && !string.IsNullOrEmpty(item.LockedMessage))
      {
        data.LockInfo = new ContextInfoViewModel { Body = item.LockedMessage };
      }
      return data;
    }
  }
}
