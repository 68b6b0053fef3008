using ResourceAssets;
using UnityEngine.UIElements;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// The button's states as USS classes: selected, locked and unseen, and the icon of the item it
  /// shows.
  /// </summary>
  public partial class LoadoutItemVE
  {
    /// <summary>
    /// Selecting reports the shown item to OnSelected; deselecting reports nothing.
    /// </summary>
    public void Select(bool selected)
    {
      Selected = selected;
      EnableInClassList(SELECTED_STYLE, selected);
      if (selected)
      {
        OnSelected?.Invoke(Presentable);
      }
    }

    /// <summary>
    /// Shows the item's icon; an item without one leaves the button marked empty.
    /// </summary>
    public void SetIconFromDef(IPresentableResourceAsset presentable)
    {
      Presentable = presentable;
      UnityEngine.Sprite sprite = presentable?.ContextInfo?.Icon;
      VisualElement icon = _icon ?? this;
      icon.style.backgroundImage = sprite != null ? new StyleBackground(sprite) : new StyleBackground(StyleKeyword.None);
      EnableInClassList(EMPTY_STYLE, sprite == null);
    }

    public void SetLockedState(bool locked)
    {
      EnableInClassList(ITEM_LOCKED, locked);
      if (_lockedOverlay != null)
      {
        _lockedOverlay.EnableInClassList(LOCKED_OVERLAY, locked);
        _lockedOverlay.style.display = locked ? DisplayStyle.Flex : DisplayStyle.None;
      }
    }

    /// <summary>
    /// Marks the item as not seen yet; the marker shows how many unseen items there are.
    /// </summary>
    public void SetUnseen(bool unseen, int count)
    {
      EnableInClassList(UNSEEN_STYLE, unseen);
      if (_unseenMarker != null)
      {
        _unseenMarker.text = count.ToString();
        _unseenMarker.style.display = unseen ? DisplayStyle.Flex : DisplayStyle.None;
      }
    }

    public void Dispose()
    {
      _iconAnimator?.Dispose();
      _iconAnimator = null;
      if (_tooltipManipulator != null)
      {
        this.RemoveManipulator(_tooltipManipulator);
        _tooltipManipulator = null;
      }
      OnSelected = null;
    }
  }
}
