/*
 * Three VELocalizator specialisations, one for DropdownField and two for TextElement. Their Setup
 * and Localize overrides have empty bodies and don't call the base versions, so calling either
 * method on them does nothing.
 */
using System.Runtime.CompilerServices;
using PlatformAbstractionLayer;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Events;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.Scripting;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;

public class DropDownLocalizator : VELocalizator<DropdownField> {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Setup() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Localize() { }
}

public class TextElementLocalizator : VELocalizator<TextElement> {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Setup() { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Localize() { }
}

public class TextElementContextLocalizator : VELocalizator<TextElement> {
    /// <summary>
    /// Targets the same element type as TextElementLocalizator with identical empty overrides; the
    /// two differ only by class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Setup() { }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Localize() { }
}
