/*
 * Draws a ring of arc-shaped pips with a numeric label, lighting and colouring the pips by Value.
 * SetupContainers creates the container and label, SetupPips builds one StateVE per pip with its
 * angle, size and fade, and SetValue recolours the label and pips on a red-to-blue scale from
 * Value over MaxValue. Damage and recharge blinking run on the element's scheduler. The recharge
 * item is kept in recharging, which also changes the label colour in SetValue and is cleared by
 * StopRecharging. The traits fill fields such as pipCount, maxLevel and currentOpacity, while the
 * layout and colouring also read the Value and MaxValue properties.
 */
using System;
using System.Collections.Generic;
using UI.Vector;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
  public partial class RadialPipVE : VisualElement
  {
    public float lineWidthValue;
    public float angleValue;
    public float startAngleValue;
    /// <summary>
    /// Doubles as the fade clamp in SetupPips and is rewritten by the recharge toggle.
    /// </summary>
    public float currentOpacity;
    public float maxLevel;
    public int pipCount;
    public int currentValue;
    public int activeIndex;
    /// <summary>
    /// 1 / pipCount, set by the traits.
    /// </summary>
    public float pipStep;
    public string labelValue;
    public bool rechargeBlinking;
    public Label label;
    public VisualElement container;
    public List<CircleVE> pips;
    /// <summary>
    /// Non-null only while a recharge blink is scheduled; SetValue and StopRecharging test it.
    /// </summary>
    public IVisualElementScheduledItem recharging;
    public float chargingBlinkFrequency;
    public float activeOpacity;
    public StateVE activePip;

    public const string RADIAL_PIP_STYLE = "radial-pip";

    public const string RADIAL_PIP_CONTAINER = "radial-pip-container";

    public const string STATE_FULL = "full";

    public const string STATE_EMPTY = "empty";

    public const string STATE_ACTIVE = "active";

    public const string RADIAL_PIP_LABEL = "radial-pip-label";

    public const string RADIAL_PIP_DAMAGE_BLINK = "radial-pip__damage-blink";

    public const string RADIAL_PIP_RECHARGE_BLINK = "radial-pip__recharge-blink";

    public float LineWidth { get; set; }

    public float Angle { get; set; }

    public float StartAngle { get; set; }

    public float BaseSize { get; set; }

    public float Gap { get; set; }

    public int PipCapacity { get; set; }

    public int Value { get; set; }

    public int MaxValue { get; set; }

    public float OpacityClamp { get; set; }

    public string LabelText { get; set; }

    public int ActivePipIndex { get; }

    /// <summary>
    /// Must run before SetupPips and SetValue, which add to container and write label.text. Calling
    /// it again adds another container and label to the element.
    /// </summary>
    public void SetupContainers()
    {
      this.container = new VisualElement()
      {
        name = "container"
      };
      this.pips = new List<CircleVE>();
      this.container.contentContainer.AddToClassList("radial-pip-container");
      this.label = new Label();
      this.label.contentContainer.AddToClassList("radial-pip-label");
      this.contentContainer.Add(this.container);
      this.contentContainer.Add(this.label);
    }

    public void SetupPips()
    {
      this.container.contentContainer.Clear();
      // Angles are in radians (the traits convert from degrees). With pipStep = 1/pipCount, scaledSweep
      // is (Angle + StartAngle) / pipCount squared, e.g. 4 pips over pi gives pi/16.
      float scaledSweep = (float) (((double) this.Angle + (double) this.StartAngle) * ((double) this.pipStep / (double) this.pipCount));
      // Number of pipStep units in the swept angle, truncated, minus one. It scales the gap
      // subtracted from scaledSweep before dividing by pipCount.
      float percent = (float) ((int) ((double) (Mathf.Abs(this.StartAngle) + this.Angle) * (1.0 / this.pipStep)) - 1);
      float scaledGap = this.Gap * this.pipStep;
      float aperture = (scaledSweep - scaledGap * percent) / (float) this.pipCount;
      this.activeIndex = -1;
      for (int index = 0; index < this.pipCount; ++index)
      {
        StateVE stateVe = new StateVE()
        {
          viewDataKey = "PIP_" + index.ToString(),
          name = "pip_" + index.ToString()
        };
        stateVe.arc.contentContainer.AddToClassList("radial-pip");
        // Each pip starts one aperture further back from StartAngle plus a quarter turn, so the
        // pips run in the negative angle direction from the start.
        float pipStartAngle = (float) ((double) -((float) index * aperture) + (double) this.StartAngle + Mathf.Deg2Rad * 90.0);
        // Converted back to degrees and shifted back by the quarter turn, so the first pip's
        // rotation equals StartAngle in degrees.
        stateVe.rotationAngle = (float) ((double) Mathf.Rad2Deg * (double) pipStartAngle - 90.0);
        // Width uses the sine difference and Height the cosine difference between the pip's start
        // and end angles, on a circle of radius BaseSize / 2, each negated.
        stateVe.Width = (float) ((double) Mathf.Sin(pipStartAngle) * ((double) this.BaseSize / 2.0) - ((double) Mathf.Sin(pipStartAngle + aperture) * ((double) this.BaseSize / 2.0))) * -1f;
        stateVe.Height = (float) ((double) Mathf.Cos(pipStartAngle) * ((double) this.BaseSize / 2.0) - ((double) Mathf.Cos(pipStartAngle + aperture) * ((double) this.BaseSize / 2.0))) * -1f;
        // Each arc spans from minus one aperture to plus one aperture, in degrees.
        stateVe.StartAngle = -Mathf.Rad2Deg * aperture;
        stateVe.Angle = Mathf.Rad2Deg * aperture;
        stateVe.arc.LineWidth = this.LineWidth;
        scaledGap = this.Gap * this.pipStep;
        // scaledGap is recomputed to the same Gap * pipStep. The line offset is half the pip width
        // minus the radius, plus that gap.
        stateVe.arc.LineOffset = (float) ((double) stateVe.Width / 2.0 - (double) this.BaseSize / 2.0) + scaledGap;
        stateVe.arc.AxisOffset = this.BaseSize;
        stateVe.arc.ArcOffset = this.BaseSize;
        // Since 1 / pipStep equals pipCount, this is 1 - (index + 1) / pipCount². With 4 pips,
        // index 0 gives 0.9375 and index 3 gives 0.75.
        stateVe.percentage = (float) (1.0 - (double) (index + 1) / (1.0 / this.pipStep * (double) this.pipCount));
        // Fades later pips with currentOpacity: at 1 the opacity equals percentage; a smaller
        // clamp makes the drop-off steeper and can go below zero. A zero clamp is treated as 1.
        float opacityClamp = this.currentOpacity != 0f ? this.currentOpacity : 1f;
        // With a clamp of 0.5, a percentage of 0.9375 gives opacity 0.875 and 0.75 gives 0.5.
        stateVe.Opacity = (float) ((stateVe.percentage - 1.0 + (double) opacityClamp) / (double) opacityClamp);
        stateVe.activeOpacity = this.activeOpacity;
        // A pip is lit when its share, pipStep * (index + 1), is at most Value. That share never
        // exceeds 1, so any Value of 1 or more lights every pip and 0 lights none.
        stateVe.SetState((double) Mathf.Abs(this.pipStep * (float) (index + 1)) <= (double) this.Value);
        // Each pip that fails both this share test and maxLevel <= Value sets activeIndex to the
        // pip before it and is forced off. The last such pip therefore decides activeIndex; if
        // none fails, it stays -1.
        if (((double) this.maxLevel <= (double) this.Value ? 1 : ((double) Mathf.Abs(this.pipStep * (float) (index + 1)) <= (double) this.Value ? 1 : 0)) == 0)
        {
          this.activeIndex = index - 1;
          stateVe.State = false;
        }
        this.pips.Add((CircleVE) stateVe);
        this.container.contentContainer.Add(stateVe);
      }
      this.label.text = this.labelValue;
    }

    /// <summary>
    /// Value over MaxValue. With MaxValue 0 the ratio is 1 for a positive Value and 0 otherwise, so
    /// it never divides by zero.
    /// </summary>
    private float ValueRatio() => this.MaxValue != 0 ? (float) this.Value / (float) this.MaxValue : (this.Value > 0 ? 1f : 0f);

    public void SetValue(int value)
    {
      // maxLevel is truncated before the cap: a maxLevel of 3.7 and a value of 5 give currentValue
      // 3, and the label shows that capped number.
      this.currentValue = Mathf.Min(value, (int) this.maxLevel);
      this.LabelText = this.labelValue = this.currentValue.ToString();
      this.label.text = this.labelValue;
      // Red at Value 0, blue at MaxValue. With MaxValue 0 any positive Value counts as full.
      Color valueColor = Color.Lerp(new Color(1f, 0.1004608f, 0.2028302f), new Color(0.0f, 0.3939625f, 0.8301887f), this.ValueRatio());
      if (this.label != null)
      {
        ColorUtility.TryParseHtmlString(StaticConsts.COLOR_LIGHT, out Color lightColor);
        // While a recharge is scheduled, the label is pulled toward the light colour by the same
        // ratio; Value 2 of MaxValue 4 sits halfway.
        this.label.style.color = this.recharging == null ? valueColor : Color.Lerp(valueColor, lightColor, this.ValueRatio());
        this.label.style.unityTextOutlineColor = valueColor;
      }
      int lastLitIndex = -1;
      for (int index = 0; index < this.pips.Count; ++index)
      {
        int max = this.pipCount;
        int result1 = 0;
        int result2;
        // pipCount is the upper bound of the clamp, so every pip is touched.
        Relational.Clamp(max + result1, 0, this.pipCount, out result2);
        int bias = index;
        int viewable = result2;
        if (bias < viewable)
        {
          StateVE pip = this.pips[index];
          pip.rechargeBlinking = this.rechargeBlinking;
          // Lit pips take the gradient colour along with Value and MaxValue. The rest take the
          // info colour and a state from the share test, which is false on this branch.
          if ((double) this.maxLevel <= (double) this.Value || (double) Mathf.Abs(this.pipStep * (float) (index + 1)) <= (double) this.Value)
          {
            Color litColor = Color.Lerp(new Color(1f, 0.1004608f, 0.2028302f), new Color(0.0f, 0.3939625f, 0.8301887f), this.ValueRatio());
            pip.base_value = this.MaxValue;
            pip.Value = this.Value;
            pip.SetState(true);
            pip.arc.LineColor = pip.arc.FillColor = litColor;
            lastLitIndex = index;
          }
          else
          {
            pip.arc.LineColor = pip.arc.FillColor = StaticConsts.g_INFO_COLOR;
            pip.SetState((double) Mathf.Abs(this.pipStep * (float) (index + 1)) <= (double) this.Value);
          }
        }
      }
      // activePip becomes the last lit pip. With none lit, any previous activePip is switched off
      // and kept.
      if (lastLitIndex != -1)
        this.activePip = this.pips[lastLitIndex];
      else
        this.activePip?.SetState(false);
    }

    /// <summary>
    /// Adds the damage blink class to container and schedules StopDamageBlink to run after duration
    /// milliseconds.
    /// </summary>
    public void DamageBlink(int duration)
    {
      this.ToggleBlink("radial-pip__damage-blink", true);
      this.schedule.Execute(new Action(this.StopDamageBlink)).StartingIn(duration);
    }

    public void StartRecharging(float frequency)
    {
      this.chargingBlinkFrequency = frequency;
      // Each tick sets currentOpacity to OpacityClamp and marks rechargeBlinking. The period is
      // frequency * 500 ms, so a frequency of 2 gives one tick per second.
      this.recharging = this.schedule.Execute(() => this.ToggleBlinkWithOpacityChange("radial-pip__recharge-blink", false)).Every((long) (this.chargingBlinkFrequency * 500.0));
    }

    public void StopRecharging()
    {
      // Without an active recharge there is nothing to stop.
      if (this.recharging == null)
        return;
      int litCount = 0;
      Color valueColor = Color.Lerp(new Color(1f, 0.1004608f, 0.2028302f), new Color(0.0f, 0.3939625f, 0.8301887f), this.ValueRatio());
      if (this.label != null)
      {
        ColorUtility.TryParseHtmlString(StaticConsts.COLOR_LIGHT, out Color lightColor);
        Label label = this.label;
        // The label keeps the value hue at full alpha.
        label.style.color = new Color(valueColor.r, valueColor.g, valueColor.b, 1f);
        label.style.unityTextOutlineColor = valueColor;
      }
      for (int index = 0; index < this.pips.Count; ++index)
      {
        StateVE pip = this.pips[index];
        // A pip with full opacity or an on state is recoloured, set to opacity 1 and switched on.
        // activePip is then chosen by count, so 3 such pips give pips[2].
        if ((double) pip.Opacity == 1.0 || pip.State)
        {
          pip.arc.LineColor = valueColor;
          pip.arc.FillColor = valueColor;
          pip.Opacity = 1f;
          if (!pip.State)
            pip.SetState(true);
          ++litCount;
        }
      }
      if (litCount > 0)
        this.activePip = this.pips[litCount - 1];
      // Restores currentOpacity to 1, then pauses and drops the scheduled item. SetValue then goes
      // back to the plain value colour, and a later call returns early.
      this.rechargeBlinking = false;
      this.ToggleBlinkWithOpacityChange("radial-pip__recharge-blink", true);
      this.recharging.Pause();
      this.recharging = null;
    }

    /// <summary>
    /// True restores full opacity and clears the recharge blink flag; false lowers currentOpacity
    /// to OpacityClamp and sets the flag.
    /// </summary>
    public void ToggleBlinkWithOpacityChange(string uss, bool state)
    {
      if (state)
      {
        this.currentOpacity = 1f;
        this.rechargeBlinking = false;
      }
      else
      {
        this.currentOpacity = this.OpacityClamp;
        this.rechargeBlinking = true;
      }
    }

    public void ToggleBlink(string uss, bool state)
    {
      if (state)
        this.container.AddToClassList(uss);
      else
        this.container.RemoveFromClassList(uss);
    }

    /// <summary>
    /// Copies Value into currentValue without the maxLevel cap that SetValue applies.
    /// </summary>
    public void SetMaxLevel(int shieldMax) => this.currentValue = this.Value;
  }
}
