/*
 * Reads the pip ring's UXML attributes into a RadialPipVE, builds its containers and pips, and
 * applies the starting value. The order matters: pipCount, pipStep and the angles must be set
 * before SetupPips lays out the arcs, and SetupContainers must create container and label first.
 */
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
  public partial class RadialPipVE : VisualElement
  {
    public class RadialPipTraits : UxmlTraits
    {
      public UxmlIntAttributeDescription pipCapacity = new UxmlIntAttributeDescription();
      public UxmlIntAttributeDescription value = new UxmlIntAttributeDescription();
      public UxmlIntAttributeDescription maxValue = new UxmlIntAttributeDescription();
      public UxmlStringAttributeDescription labelText = new UxmlStringAttributeDescription();
      public UxmlFloatAttributeDescription opacityClamp = new UxmlFloatAttributeDescription();
      public UxmlIntAttributeDescription baseSize = new UxmlIntAttributeDescription();
      public UxmlIntAttributeDescription gap = new UxmlIntAttributeDescription();
      public UxmlFloatAttributeDescription width = new UxmlFloatAttributeDescription();
      public UxmlFloatAttributeDescription startAngle = new UxmlFloatAttributeDescription();
      public UxmlFloatAttributeDescription angle = new UxmlFloatAttributeDescription();

      public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
      {
        base.Init(ve, bag, cc);
        if (!(ve is RadialPipVE radialPipVe))
          return;
        // The pip count is at least one, so pipStep below never divides by zero; pipCapacity 4
        // gives pipStep 0.25.
        radialPipVe.pipCount = Mathf.Max(1, this.pipCapacity.GetValueFromBag(bag, cc));
        radialPipVe.maxLevel = this.maxValue.GetValueFromBag(bag, cc);
        radialPipVe.currentOpacity = this.opacityClamp.GetValueFromBag(bag, cc);
        radialPipVe.pipStep = 1f / radialPipVe.pipCount;
        radialPipVe.labelValue = this.labelText.GetValueFromBag(bag, cc).ToString();
        // The starting value is capped at maxLevel, truncated to an int.
        radialPipVe.currentValue = Mathf.Min(this.value.GetValueFromBag(bag, cc), (int) radialPipVe.maxLevel);
        radialPipVe.BaseSize = (float) this.baseSize.GetValueFromBag(bag, cc);
        radialPipVe.Gap = (float) this.gap.GetValueFromBag(bag, cc);
        radialPipVe.LineWidth = this.width.GetValueFromBag(bag, cc);
        // Angles are written in degrees in UXML and stored in radians.
        radialPipVe.StartAngle = Mathf.Deg2Rad * this.startAngle.GetValueFromBag(bag, cc);
        radialPipVe.Angle = Mathf.Deg2Rad * this.angle.GetValueFromBag(bag, cc);
        radialPipVe.SetupContainers();
        radialPipVe.SetupPips();
        // SetValue reads the Value property, not the currentValue just parsed, and stores its own
        // capped currentValue. The next line then replaces that with the raw attribute.
        radialPipVe.SetValue(radialPipVe.Value);
        radialPipVe.currentValue = this.value.GetValueFromBag(bag, cc);
      }
    }
  }
}
