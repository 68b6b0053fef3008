/*
 * Holds the state of a loadout item button, a UI Toolkit Button that shows a presentable asset
 * with icon, lock, unseen and tooltip parts, reports choices through OnSelected and tracks whether
 * it is selected.
 */
using System;
using ResourceAssets;
using UI.Core;
using UnityEngine.UIElements;

namespace UI.PersonalLoadout
{
  public partial class LoadoutItemVE : Button, IDisposable
  {
    /// <summary>
    /// Lets UXML declare this element by its type name, using the inherited UxmlTraits.
    /// </summary>
    public new class UxmlFactory : UxmlFactory<LoadoutItemVE, UxmlTraits> { }

    /// <summary>
    /// These are the USS class names applied to the button and its parts.
    /// </summary>
    public const string BORDER_STYLE = "loadout-item-border";
    public const string BUTTON_STYLE = "loadout-item";
    public const string ICON_STYLE = "loadout-item-icon";
    public const string SELECTED_STYLE = "loadout-item__selected";
    public const string EMPTY_STYLE = "loadout-item__empty";
    public const string MASK_STYLE = "loadout-item-mask";
    public const string UNSEEN_MARKER = "unseen-marker";
    public const string UNSEEN_STYLE = "loadout-item__unseen";
    public const string ITEM_LOCKED = "loadout-item-locked";
    public const string LOCKED_OVERLAY = "loadout-item-locked-overlay";
    public const string ANIMATED_STYLE = "loadout-item__animated";
    public const string COLOROVERRIDE_STYLE = "loadout-item__coloroverride";

    public IconAnimator _iconAnimator;
    public VisualElement _icon;
    public VisualElement _lockedOverlay;
    public VisualElement _animatedPropertyIcon;
    public Label _unseenMarker;
    public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> _tooltipManipulator;
    public IPresentableResourceAsset Presentable;
    public Action<IPresentableResourceAsset> OnSelected;
    public bool Selected;
  }
}
