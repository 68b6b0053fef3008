/*
 * Base for the emphasized objective panels, holding a row of StateVE icons inside IconContainer
 * whose states show progress. Subclasses call UpdateIconCount to append icons, then UpdateIcons to
 * give each one a sprite and a size, then change states through UpdateIconState or SetState.
 * PrefabRoot and IconContainer must be assigned by the caller before any of this runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UIElements;


public class EmphasizedObjectiveUIBase : IDisposable
{
    public const string EMPHASIZED_ICON = "emphasized-icon";
    public const string EMPHASIZED_ICON_BG = "emphasized-icon-background";
    public const string EMPHASIZED_ICON_MASK = "emphasized-icon-mask";

    public const int ICON_HEIGHT_SMALL = 32;
    public const int ICON_HEIGHT_BIG = 52;

    /// <summary>
    /// Values are cast to int and passed to StateVE.SetState, so their order sets the state index:
    /// Inactive is 0 and Completed is 1.
    /// </summary>
    public enum EmphasizedIconStates
    {
        Inactive,
        Completed,
    }

    public VisualElement PrefabRoot;
    public VisualElement IconContainer;

    /// <summary>
    /// Icons are kept in creation order, and index i matches the i-th sprite given to UpdateIcons.
    /// Nothing in these classes removes icons, so each UpdateIconCount call grows the list.
    /// </summary>
    public List<StateVE> IconList = new List<StateVE>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Show() => PrefabRoot.RemoveFromClassList("hidden");

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Hide() => PrefabRoot.AddToClassList("hidden");

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateIconCount(int count, bool asBars = false)
    {
        if (asBars) AddIconsHealthBars(count);
        else AddIcons(count);
        // Removes the emphasized-group__hidden class from the container's elements that carry it,
        // so hidden groups show once icons exist.
        IconContainer.QueryClasses("emphasized-group__hidden").RemoveFromClassLists("emphasized-group__hidden");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddIcons(int c)
    {
        for (int i = 0; i < c; i++)
            AddIcon();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddIcon()
    {
        // The background is the StateVE that receives states. The mask and the icon nest inside
        // it, and UpdateIcons finds them again by class name.
        var iconBackground = new StateVE();
        iconBackground.AddToClassList(EMPHASIZED_ICON_BG);

        var iconMask = new VisualElement();
        iconMask.AddToClassList(EMPHASIZED_ICON_MASK);
        
        var icon = new VisualElement();
        icon.AddToClassList(EMPHASIZED_ICON);

        iconMask.Add(icon);
        iconBackground.Add(iconMask);

        IconContainer.Add(iconBackground);
        IconList.Add(iconBackground);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddIconsHealthBars(int c)
    {
        for (int i = 0; i < c; i++)
            AddIconHealthBar();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddIconHealthBar()
    {
        var emphasizedBG = new StateVE();
        emphasizedBG.AddToClassList("health-bar");

        var icon = new VisualElement();
        icon.AddToClassList("ui-health-icon");

        emphasizedBG.Add(icon);
        IconContainer.Add(emphasizedBG);
        IconList.Add(emphasizedBG);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateIconState(int i, EmphasizedIconStates state)
    {
        // The index wraps around the list: with 3 icons, index 4 targets icon 1. An empty list
        // makes the modulo throw a DivideByZeroException.
        i = i % IconList.Count;
        StateVE ve = IconList[i];
        ve.SetState((int)state);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateIcons(List<Sprite> sprites, int iconHeight)
    {
        int i = 0;
        foreach (var ve in IconList)
        {
            // Pairs each icon with the sprite at the same position, so sprites must hold at least
            // as many entries as IconList. Background and mask are both sized as a square of
            // iconHeight.
            Sprite s = sprites[i];
            ve.QueryClasses(EMPHASIZED_ICON).ForEach(icon => icon.style.backgroundImage = s.texture);            
            ve.QueryClasses(EMPHASIZED_ICON_BG).ForEach(icon => icon.style.height = icon.style.width = iconHeight);
            ve.QueryClasses(EMPHASIZED_ICON_MASK).ForEach(icon => icon.style.height = icon.style.width = iconHeight);
            i++;
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartTrackingTargets(List<OrbitObject> orbitObjects)
    {
        foreach (OrbitObject orbitObject in orbitObjects)
        {
            OrbitObject oo = orbitObject;
            oo.missionStateChanged += behaviour => BehStateChanged(behaviour.OwnerBehaviourState);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StopTrackingTargets()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BehStateChanged(MissionBehaviourState missionBeh)
    {
        
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void BehaviourStart(MissionBehaviour missionBeh)
    {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void BehaviourEnd(MissionBehaviour missionBeh)
    {
        StopTrackingTargets();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<Sprite> GetEmphasizedSprites(List<OrbitObject> targets)
    {
        // Yields one sprite per target, in target order, which is the order UpdateIcons pairs them
        // with icons.
        return targets.Select(target => target.GetSprite()).ToList();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void Dispose()
    {
    }
}
