/*
 * Declares drive and ratio attributes for an AspectRatioVE, with defaults of width and 1. Init
 * copies only the ratio onto the element and applies it at once.
 */
using System.Runtime.CompilerServices;
using UnityEngine.UIElements;

namespace UI.Core
{
  public partial class AspectRatioVE : VisualElement
  {
    public class AspectRatioTraits : UxmlTraits
    {
      public UxmlEnumAttributeDescription<AspectRatioVE.EAspectDrive> drive = new UxmlEnumAttributeDescription<AspectRatioVE.EAspectDrive>()
      {
        name = "drive",
        defaultValue = AspectRatioVE.EAspectDrive.width
      };
      public UxmlFloatAttributeDescription ratio = new UxmlFloatAttributeDescription()
      {
        name = "ratio",
        defaultValue = 1f
      };

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
      {
        base.Init(ve, bag, cc);
        if (!(ve is AspectRatioVE aspectRatioVe))
          return;
        // Enabled is set before SetRatio runs, so the first SetRatio takes its enabled branch and
        // sets maxWidth rather than height. The parsed ratio also becomes defaultRatio, which
        // Reset later restores.
        aspectRatioVe.Enabled = true;
        aspectRatioVe.defaultRatio = aspectRatioVe.AspectRatio = this.ratio.GetValueFromBag(bag, cc);
        aspectRatioVe.SetRatio(aspectRatioVe.AspectRatio);
      }
    }
  }
}
