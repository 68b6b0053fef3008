using DG.Tweening;

namespace SYSALIN.Client.Player.HUD
{
  public partial class AmmoReservoirGizmo
  {
    public const float SliderAnimationDuration = 0.2f;

    /// <summary>
    /// Shows the reservoir going from one count to the other: the label shows the first count
    /// while the slider moves to the second, and takes the magazine's count when it arrives.
    /// </summary>
    public void UpdateVisuals(int from, int to)
    {
      var capacity = _magazine != null && _magazine.ReservoirCapacity > 0f ? _magazine.ReservoirCapacity : 1f;
      if (reservoirAmountLabel != null)
      {
        reservoirAmountLabel.text = $"{from}";
      }
      if (reservoirAmountSlider == null)
      {
        if (reservoirAmountLabel != null)
        {
          SliderAnimationCompleted();
        }
        return;
      }
      reservoirAmountSlider.DOKill();
      reservoirAmountSlider.fillAmount = from / capacity;
      reservoirAmountSlider.DOFillAmount(to / capacity, SliderAnimationDuration)
                           .OnComplete(() =>
                           {
                             if (reservoirAmountLabel != null)
                             {
                               SliderAnimationCompleted();
                             }
                           });
    }
  }
}
