using System;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UIElements;

/// <summary>
/// Instance is set in Awake. It must exist before any localization text calls
/// IsUsingSpecialFontSet.
/// </summary>
public class LocalizationFonts : MonoBehaviour {
	#region Setup
	public static LocalizationFonts Instance;
	[Serializable]
	public class FontSet {
		/// <summary> The <see cref="UnityEngine.Localization.Locale.Identifier.Code"/> that this font set is for. </summary>
		public string localeCode;
		/// <summary> First and foremost the original font choice. DO NOT DELETE! </summary>
		public Font font;
		/// <summary> Second, a TMPro font is generated from a Font. This cannot be legacy Font and must be TMPro Font. </summary>
		public TMP_FontAsset textMeshProFont;
		/// <summary> Third, a UI Toolkit font class name. </summary>
		public string uiToolkitClass;
	}
	
	[SerializeField]
	public FontSet[] specialFontSets;
	
	[SerializeField]
	public FontSet defaultFontSets;
	
	public FontSwap _fontSwap;
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake() {
		Instance = this;
	}
	#endregion
	#region UI Toolkit
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetUIToolkitFont(VisualElement visualElement) {
		// Adds the special set's class for the selected locale, or the default class otherwise.
		visualElement.AddToClassList(IsUsingSpecialFontSet() ? GetFontSetFromLocaleCode(LocalizationSettings.Instance.GetSelectedLocale().Identifier.Code).uiToolkitClass : defaultFontSets.uiToolkitClass);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RemoveRoot(VisualElement root) {
		// Removes every known font class, so a following SetUIToolkitFont leaves exactly one.
		root.RemoveFromClassList(defaultFontSets.uiToolkitClass);
		foreach(var setting in specialFontSets){
			root.RemoveFromClassList(setting.uiToolkitClass);
		}
	}
    #endregion
    #region TextMeshPro
    [MethodImpl(MethodImplOptions.NoInlining)]
	public Font GetCurrentFont() {
		return IsUsingSpecialFontSet() ? GetFontSetFromLocaleCode(LocalizationSettings.Instance.GetSelectedLocale().Identifier.Code).font : defaultFontSets.font;
	}
	#endregion
	[MethodImpl(MethodImplOptions.NoInlining)]
	public TMP_FontAsset GetCurrentTextMeshProFont() {
		return IsUsingSpecialFontSet() ? GetFontSetFromLocaleCode(LocalizationSettings.Instance.GetSelectedLocale().Identifier.Code).textMeshProFont : defaultFontSets.textMeshProFont;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsUsingSpecialFontSet() {
		foreach(var fontSet in specialFontSets)
			if(fontSet.localeCode == LocalizationSettings.Instance.GetSelectedLocale().Identifier.Code)
				return true;
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public FontSet GetFontSetFromLocaleCode(string localeCode) {
		foreach(FontSet fontSet in specialFontSets){
			if(fontSet.localeCode == localeCode)
				return fontSet;
		}
		// An unknown code falls back to the default set, never null.
		return defaultFontSets;
	}
}
