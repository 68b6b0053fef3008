/*
 * Picks a font class for a locale code and applies it to a UI Toolkit root element. Each FontBase
 * subclass decides which locale codes it claims and which USS class it adds. FindLocaleFontIndex
 * chooses an index into _localeFonts, and SetUIToolkitFontClass applies the font at
 * _currentLocaleFontIndex. A static map remembers the class last put on each root, so switching
 * locale swaps the old class for the new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class FontSwap
{
    public const int DEFAULT_LOCALE_INDEX = 0;
    
    public int _currentLocaleFontIndex;
    public FontBase[] _localeFonts;
    public abstract class FontBase
    {
        public Font _font;
        /// <summary>
        /// Shared by all font types and keyed by root element; RemoveElement drops a root's entry.
        /// </summary>
        public static Dictionary<VisualElement, string> _previousClassApplied = new();
        public static readonly List<string> CJK_CODES = new(){ "ja", "ko", "zh-cn", "zh-tw" };
        public abstract bool ContainsLocaleCode(string code);
        public abstract Font LoadFont();
        public abstract void ApplyFont(VisualElement rootVe);
        public void UnloadFont() => _font = null;

        public static void RemoveElement(VisualElement el) => _previousClassApplied.Remove(el);
        public static void AddClassToVE(string className, VisualElement rootVE)
        {
            // If the class is the same as last time, it is added again, which has no effect while
            // it is still present, and the map is left unchanged.
            if (_previousClassApplied.TryGetValue(rootVE, out var previousFontClass) && previousFontClass == className)
            {
                rootVE.AddToClassList(className);
                return;
            }
            // Otherwise the previously recorded class is removed before the new class is added and
            // recorded for this root.
            rootVE.RemoveFromClassList(previousFontClass);
            rootVE.AddToClassList(className);
            _previousClassApplied[rootVE] = className;
        }
    }
    
    public void SetUIToolkitFontClass(VisualElement rootVE)
    {
        _localeFonts[_currentLocaleFontIndex].ApplyFont(rootVE);
    }

    public int FindLocaleFontIndex(string code)
    {
        var fontToApplyIndex = DEFAULT_LOCALE_INDEX;
        // The loop does not stop at the first match, so the last font that claims the code wins,
        // and index 0 is used when none does. For example, code "ja" with [FontRomanCyrillic,
        // FontCJK] gives 1, because FontRomanCyrillic rejects CJK codes.
        for (int i = 0; i < _localeFonts.Length; i++)
        {
            if (_localeFonts[i].ContainsLocaleCode(code))
                fontToApplyIndex = i;
        }
        return fontToApplyIndex;
    }

    public class FontRomanCyrillic : FontBase
    {
        public const string RESOURCE_PATH = "NotoSans-Regular";
        public const string VE_FONT_CLASS = "font__regular";
        
        /// <summary>
        /// Every code outside CJK_CODES maps to this font, including unknown or empty codes.
        /// </summary>
        public override bool ContainsLocaleCode(string code) => !CJK_CODES.Contains(code);
        public override Font LoadFont() => null;
        public override void ApplyFont(VisualElement rootVe) => AddClassToVE(VE_FONT_CLASS, rootVe);
    }
    
    public class FontCJK : FontBase
    {
        public const string RESOURCE_PATH = "NotoSans-CJK";
        public const string VE_FONT_CLASS = "font__ja_ko_zh";
        
        public override bool ContainsLocaleCode(string code) => CJK_CODES.Contains(code);
        public override Font LoadFont() => null;
        public override void ApplyFont(VisualElement rootVe) => AddClassToVE(VE_FONT_CLASS, rootVe);
    }
}
