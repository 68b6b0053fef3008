/*
 * Sizes an element as a fraction of the panel root's width or height and derives the other side
 * from a ratio. Init stores the parsed attributes in baseRatio and basePercentage, while SetRatio
 * reads the Ratio and percentage properties. Those properties must therefore be assigned before
 * SetRatio is called.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
  public class ConstantRatioVE : VisualElement
  {
    public ConstantRatioVE.ERatioDriver baseRatioDriver;
    public float basePercentage;
    public float baseRatio;

    public ConstantRatioVE.ERatioDriver RatioDriver
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get;
      [MethodImpl(MethodImplOptions.NoInlining)] set;
    }

    public float Ratio
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get;
      [MethodImpl(MethodImplOptions.NoInlining)] set;
    }

    public float percentage
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get;
      [MethodImpl(MethodImplOptions.NoInlining)] set;
    }

    /// <summary>
    /// Both sizes come from the root visual tree's layout, so the element must be attached to a
    /// panel. With driver width, root width 1000, percentage 0.5 and Ratio 0.75, the width is 500
    /// and the height 375. The height driver swaps the axes. The derived side is computed in double
    /// and narrowed back to float.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRatio()
    {
      switch (this.RatioDriver)
      {
        case ConstantRatioVE.ERatioDriver.width:
          this.style.SetWidthClamped((StyleLength) (this.panel.visualTree.layout.width * this.percentage), (StyleLength) float.NaN, LengthUnit.Pixel);
          this.style.SetHeightClamped((StyleLength) ((float) ((double) this.panel.visualTree.layout.width * (double) this.percentage * (double) this.Ratio)), (StyleLength) float.NaN, LengthUnit.Pixel);
          break;
        case ConstantRatioVE.ERatioDriver.height:
          this.style.SetHeightClamped((StyleLength) (this.panel.visualTree.layout.height * this.percentage), (StyleLength) float.NaN, LengthUnit.Pixel);
          this.style.SetWidthClamped((StyleLength) ((float) ((double) this.panel.visualTree.layout.height * (double) this.percentage * (double) this.Ratio)), (StyleLength) float.NaN, LengthUnit.Pixel);
          break;
      }
    }

    public class UxmlTraits : VisualElement.UxmlTraits
    {
      public UxmlFloatAttributeDescription ratio = new UxmlFloatAttributeDescription();
      public UxmlFloatAttributeDescription percentage = new UxmlFloatAttributeDescription();
      public UxmlEnumAttributeDescription<ConstantRatioVE.ERatioDriver> ratioDriver = new UxmlEnumAttributeDescription<ConstantRatioVE.ERatioDriver>();

      /// <summary>
      /// Lets the element accept VisualElement children in UXML.
      /// </summary>
      public override IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          yield return new UxmlChildElementDescription(typeof (VisualElement));
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
      {
        base.Init(ve, bag, cc);
        // Elements of any other type get only the base initialisation.
        if (!(ve is ConstantRatioVE constantRatioVe))
          return;
        constantRatioVe.baseRatio = this.ratio.GetValueFromBag(bag, cc);
        constantRatioVe.basePercentage = this.percentage.GetValueFromBag(bag, cc);
        constantRatioVe.RatioDriver = this.ratioDriver.GetValueFromBag(bag, cc);
      }
    }

    public enum ERatioDriver
    {
      width,
      height,
    }
  }
}
