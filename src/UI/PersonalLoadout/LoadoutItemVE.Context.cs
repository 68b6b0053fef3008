using SYSALIN.Client.Player.Interactions;
using UI.Core;
using UnityEngine.UIElements;

namespace UI.PersonalLoadout
{
  public partial class LoadoutItemVE
  {
    /// <summary>
    /// Shows the view model in the button's tooltip, giving the button a tooltip when it has none yet.
    /// </summary>
    public void SetContext(ContextInfoViewModel context)
    {
      if (_tooltipManipulator == null)
      {
        _tooltipManipulator = new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>();
        this.AddManipulator(_tooltipManipulator);
      }
      _tooltipManipulator.SetContext(context);
    }
  }
}
