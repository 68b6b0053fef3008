/*
 * Keeps a current ratio and a default ratio on a UI Toolkit element. Every update path (geometry
 * change, Update, Reset and SetConstraintActive) ends in SetRatio, which stores the ratio and
 * writes a style that depends on Enabled.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
  public partial class AspectRatioVE : VisualElement
  {
    public AspectRatioVE.EAspectDrive aspectDrive;
    public float defaultRatio;
    public bool Enabled;

    public AspectRatioVE.EAspectDrive AspectDrive
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get;
      [MethodImpl(MethodImplOptions.NoInlining)] set;
    }

    public float AspectRatio
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get;
      [MethodImpl(MethodImplOptions.NoInlining)] set;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnGeometryUpdated(GeometryChangedEvent evt) => this.Update();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() => this.SetRatio(this.AspectRatio);

    /// <summary>
    /// Restores the ratio that the traits' Init parsed from UXML.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset() => this.SetRatio(this.defaultRatio);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Toggle(bool state) => this.Enabled = state;

    /// <summary>
    /// When Enabled, only maxWidth is written, as 9999. Otherwise height becomes the content width
    /// divided by the ratio: width 400 with ratio 2 gives height 200, and a ratio of 0 makes the
    /// division infinite.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRatio(float ratio)
    {
      this.AspectRatio = ratio;
      if (this.Enabled)
        this.style.maxWidth = (StyleLength) 9999f;
      else
        this.style.height = (StyleLength) (this.contentContainer.layout.width / this.AspectRatio);
    }

    /// <summary>
    /// Deferred through the element's scheduler, and panel is dereferenced inside it, so the
    /// element must be attached by the time it runs. True caps maxWidth at half the root width, so
    /// 1920 gives 960, and false writes NaN. The current ratio is then reapplied.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetConstraintActive(bool state)
    {
      this.schedule.Execute(() =>
      {
        this.style.maxWidth = state ? (StyleLength) (this.panel.visualTree.layout.width * 0.5f) : (StyleLength) (float.NaN);
        this.SetRatio(this.AspectRatio);
      });
    }

    public enum EAspectDrive
    {
      width,
      height,
    }
  }
}
