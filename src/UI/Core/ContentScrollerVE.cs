/*
 * Drives a paged carousel. Spawn builds one clickable dot per page inside container, plus a label.
 * OnSetup wires the prev and next elements and picks the first page, and Select marks one dot
 * active and reports the page. current holds the page index shared by all selection paths, and
 * each path raises OnPageChanged when a handler is attached. SelectPrevious and SelectNext wrap
 * the index and change the arrows' enabled state, but they leave the dots and the label unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UIElements;

#nullable disable
namespace UI.Core
{
  public class ContentScrollerVE : SetupableVE
  {
    public bool hasStartPage;
    public int startPage;
    public VisualElement prev;
    public VisualElement next;
    public VisualElement container;
    public List<VisualElement> dots;
    public Label amountLabel;
    public int current;

    public bool Looping
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get;
      [MethodImpl(MethodImplOptions.NoInlining)] set;
    }

    public int Divisions
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get;
      [MethodImpl(MethodImplOptions.NoInlining)] set;
    }

    public event Action<int> OnPageChanged;

    /// <summary>
    /// container and dots must already be assigned. Spawn adds to them without clearing, so a
    /// second call appends another set of dots.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Spawn(int divisions)
    {
      this.Divisions = divisions;
      for (int index = 0; index < divisions; ++index)
      {
        // A per-iteration copy of the loop index, so each dot's handler selects its own page
        // rather than the value the shared loop variable ends with.
        int dotIndex = index;
        VisualElement dot = new VisualElement()
        {
          name = "dot_" + index.ToString(),
          viewDataKey = "dot_" + index.ToString()
        };
        dot.focusable = true;
        dot.AddManipulator(new ActivationManipulator());
        dot.Add(new VisualElement()
        {
          name = "dot_fill"
        });
        dot.RegisterCallback<MouseDownEvent>(evt => this.Select(dotIndex));
        this.container.Add(dot);
        this.dots.Add(dot);
      }
      this.amountLabel = new Label();
      this.container.contentContainer.Add(this.amountLabel);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnSetup()
    {
      this.prev.AddManipulator(new ActivationManipulator());
      this.prev.RegisterCallback<MouseDownEvent>(new EventCallback<MouseDownEvent>(this.SelectPrevious));
      this.next.AddManipulator(new ActivationManipulator());
      this.next.RegisterCallback<MouseDownEvent>(new EventCallback<MouseDownEvent>(this.SelectNext));
      // A start page, when set, wins. Otherwise dividing by 1/Divisions multiplies, so the page is
      // current times Divisions, rounded; current 0 gives page 0.
      if (this.hasStartPage)
      {
        this.Select(this.startPage);
      }
      else
      {
        int index = Mathf.RoundToInt((float) this.current / (1f / this.Divisions));
        this.Select(index);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SelectPrevious(MouseDownEvent evt)
    {
      // Stepping back from page 0 wraps to Divisions - 1, so 4 pages give page 3.
      int index = this.current - 1;
      if (index < 0)
        index = this.Divisions - 1;
      if (index > this.Divisions)
        index = 0;
      // Without looping, wrapping to the last page flips prev's enabled state, and next is
      // re-enabled whenever it is disabled.
      if (!this.Looping && index == this.Divisions - 1)
      {
        VisualElement prevButton = this.prev;
        prevButton.SetEnabled(!prevButton.enabledSelf);
      }
      VisualElement nextButton = this.next;
      if (!nextButton.enabledSelf)
        nextButton.SetEnabled(!nextButton.enabledSelf);
      this.current = index;
      Action<int> onPageChanged = this.OnPageChanged;
      if (onPageChanged == null)
        return;
      onPageChanged(this.current);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SelectNext(MouseDownEvent evt)
    {
      // Past the last page the index wraps to 0.
      int index = this.current + 1;
      if (index > this.Divisions - 1)
        index = 0;
      if (index < 0)
        index = this.Divisions - 1;
      // Without looping, wrapping to page 0 flips next's enabled state, and prev is re-enabled if
      // it was disabled.
      if (!this.Looping && index == 0)
      {
        VisualElement nextButton = this.next;
        nextButton.SetEnabled(!nextButton.enabledSelf);
      }
      VisualElement prevButton = this.prev;
      if (!prevButton.enabledSelf)
        prevButton.SetEnabled(!prevButton.enabledSelf);
      this.current = index;
      Action<int> onPageChanged = this.OnPageChanged;
      if (onPageChanged == null)
        return;
      onPageChanged(this.current);
    }

    /// <summary>
    /// dot must be a valid index into dots, or the indexer throws. Every dot is first passed to
    /// Toggler.ToggleClass with false for dot__active, and then the chosen dot gets the class. The
    /// label shows the zero-based index.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Select(int dot)
    {
      Toggler.ToggleClass(this.dots, new bool?(false), "dot__active");
      this.current = dot;
      this.dots[dot].AddToClassList("dot__active");
      this.amountLabel.text = this.current.ToString();
      Action<int> onPageChanged = this.OnPageChanged;
      if (onPageChanged == null)
        return;
      onPageChanged(dot);
    }

    public class UxmlTraits : VisualElement.UxmlTraits
    {
      public UxmlIntAttributeDescription divisions = new UxmlIntAttributeDescription();
      public UxmlBoolAttributeDescription looping = new UxmlBoolAttributeDescription();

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
        if (!(ve is ContentScrollerVE contentScrollerVe))
          return;
        // Only the looping attribute reaches the element here; Divisions is set by Spawn.
        contentScrollerVe.Looping = this.looping.GetValueFromBag(bag, cc);
      }
    }
  }
}
