// Stand-in for TextMeshPro (TMPro): text components, font assets, input field and dropdown; plain components that keep their values and raise their events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512 }

    public enum FontWeight { Thin = 100, ExtraLight = 200, Light = 300, Regular = 400, Medium = 500, SemiBold = 600, Bold = 700, Heavy = 800, Black = 900 }

    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264, TopFlush = 272, TopGeoAligned = 288,
        Left = 513, Center = 514, Right = 516, Justified = 520, Flush = 528, CenterGeoAligned = 544,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032, BottomFlush = 1040, BottomGeoAligned = 1056,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052, BaselineJustified = 2056, BaselineFlush = 2064, BaselineGeoAligned = 2080,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100, MidlineJustified = 4104, MidlineFlush = 4112, MidlineGeoAligned = 4128,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196, CaplineJustified = 8200, CaplineFlush = 8208, CaplineGeoAligned = 8224,
        Converted = 65535
    }

    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }
    public enum TextWrappingModes { NoWrap, Normal, PreserveWhitespace, PreserveWhitespaceNoWrap }

    /// <summary>A TextMeshPro asset.</summary>
    public abstract class TMP_Asset : ScriptableObject
    {
        public int instanceID => GetInstanceID();
        public int hashCode { get; set; }
        public Material material { get; set; }
    }

    /// <summary>A font asset: kept by reference, no glyphs.</summary>
    public class TMP_FontAsset : TMP_Asset
    {
        public List<TMP_FontAsset> fallbackFontAssetTable { get; set; } = new List<TMP_FontAsset>();
        public Font sourceFontFile { get; set; }
        /// <summary>
        /// The font argument is ignored, so the new asset has no sourceFontFile and no glyphs.
        /// TextMeshPro builds a dynamic font asset from the given font.
        /// </summary>
        public static TMP_FontAsset CreateFontAsset(Font font) => CreateInstance<TMP_FontAsset>();
        /// <summary>
        /// Every character counts as present here. TextMeshPro looks characters up in the font
        /// asset's character table.
        /// </summary>
        public bool HasCharacter(char character) => true;
        public bool HasCharacters(string text) => true;
    }

    public class TMP_SpriteAsset : TMP_Asset
    {
        public List<TMP_SpriteAsset> fallbackSpriteAssets { get; set; } = new List<TMP_SpriteAsset>();
    }

    public class TMP_StyleSheet : ScriptableObject { }

    /// <summary>One &lt;link&gt; found in a text.</summary>
    public struct TMP_LinkInfo
    {
        public TMP_Text textComponent;
        public int hashCode;
        public int linkIdFirstCharacterIndex;
        public int linkIdLength;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        internal string linkId;
        internal string linkText;

        public string GetLinkID() => linkId ?? string.Empty;
        public string GetLinkText() => linkText ?? string.Empty;
    }

    /// <summary>What is known about a text: its links, parsed from &lt;link="id"&gt; tags (no glyph layout).</summary>
    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
        public int characterCount;
        public int linkCount;
        public int lineCount;
        public int pageCount;
        public TMP_LinkInfo[] linkInfo = Array.Empty<TMP_LinkInfo>();

        internal static TMP_TextInfo Parse(TMP_Text owner, string text)
        {
            var info = new TMP_TextInfo { textComponent = owner };
            var links = new List<TMP_LinkInfo>();
            text = text ?? string.Empty;
            int i = 0;
            while ((i = text.IndexOf("<link", i, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                int close = text.IndexOf('>', i);
                if (close < 0) break;
                string id = text.Substring(i + 5, close - i - 5).Trim().TrimStart('=').Trim().Trim('"', '\'');
                int end = text.IndexOf("</link>", close, StringComparison.OrdinalIgnoreCase);
                string inner = end < 0 ? text.Substring(close + 1) : text.Substring(close + 1, end - close - 1);
                // linkIdFirstCharacterIndex and linkTextfirstCharacterIndex are never set, so they
                // stay 0. TextMeshPro fills them with the link's character positions in the text.
                links.Add(new TMP_LinkInfo { textComponent = owner, linkId = id, linkText = inner, linkIdLength = id.Length, linkTextLength = inner.Length, hashCode = id.GetHashCode() });
                i = close + 1;
            }
            info.linkInfo = links.ToArray();
            info.linkCount = links.Count;
            // characterCount is the raw string length with tags included, and lineCount counts
            // only newline breaks. TextMeshPro counts the parsed characters and the wrapped lines
            // it finds during layout.
            info.characterCount = text.Length;
            info.lineCount = text.Length == 0 ? 0 : text.Split('\n').Length;
            info.pageCount = 1;
            return info;
        }
    }

    /// <summary>The base of the TextMeshPro text components: the text and its settings, kept as set.</summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        private string _text = string.Empty;
        private TMP_TextInfo _textInfo;

        public virtual string text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                _textInfo = null;
                havePropertiesChanged = true;
                SetVerticesDirty();
            }
        }

        public TMP_FontAsset font { get; set; }
        public virtual Material fontSharedMaterial { get; set; }
        public virtual Material fontMaterial { get; set; }
        public float fontSize { get; set; } = 36f;
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public FontStyles fontStyle { get; set; }
        public FontWeight fontWeight { get; set; } = FontWeight.Regular;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TextOverflowModes overflowMode { get; set; }
        public TextWrappingModes textWrappingMode { get; set; } = TextWrappingModes.Normal;
        public bool enableWordWrapping { get => textWrappingMode != TextWrappingModes.NoWrap; set => textWrappingMode = value ? TextWrappingModes.Normal : TextWrappingModes.NoWrap; }
        public bool richText { get; set; } = true;
        public bool isRightToLeftText { get; set; }
        public bool enableKerning { get; set; } = true;
        public bool extraPadding { get; set; }
        public float characterSpacing { get; set; }
        public float wordSpacing { get; set; }
        public float lineSpacing { get; set; }
        public float paragraphSpacing { get; set; }
        public Vector4 margin { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleWords { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public int firstVisibleCharacter { get; set; }
        public int pageToDisplay { get; set; } = 1;
        public TMP_SpriteAsset spriteAsset { get; set; }
        public TMP_StyleSheet styleSheet { get; set; }
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Color32 outlineColor { get; set; } = new Color32(0, 0, 0, 255);
        public float outlineWidth { get; set; }
        public bool enableVertexGradient { get; set; }
        public bool havePropertiesChanged { get; set; }
        /// <summary>
        /// Both overflow flags are always false, because no layout happens. TextMeshPro reports
        /// overflow and truncation after laying the text out in its rect.
        /// </summary>
        public bool isTextOverflowing => false;
        public bool isTextTruncated => false;
        public TMP_TextInfo textInfo => _textInfo ?? (_textInfo = TMP_TextInfo.Parse(this, _text));

        public float alpha
        {
            get => color.a;
            set => color = new Color(color.r, color.g, color.b, value);
        }

        /// <summary>No glyph layout: a plain estimate from the text length and font size.</summary>
        public float preferredWidth => _text.Length * fontSize * 0.5f;
        public float preferredHeight => _text.Length == 0 ? 0f : fontSize * _text.Split('\n').Length;
        public float renderedWidth => preferredWidth;
        public float renderedHeight => preferredHeight;
        public Vector2 GetPreferredValues() => new Vector2(preferredWidth, preferredHeight);
        public Vector2 GetPreferredValues(string text) => new Vector2((text ?? string.Empty).Length * fontSize * 0.5f, fontSize);
        /// <summary>
        /// width and height are ignored here. TextMeshPro lays the text out within the given size.
        /// </summary>
        public Vector2 GetPreferredValues(float width, float height) => GetPreferredValues();
        public Vector2 GetRenderedValues() => GetPreferredValues();

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
        public void SetText(string sourceText, float arg0) => text = Format(sourceText, arg0);
        public void SetText(string sourceText, float arg0, float arg1) => text = Format(sourceText, arg0, arg1);
        public void SetText(string sourceText, float arg0, float arg1, float arg2) => text = Format(sourceText, arg0, arg1, arg2);
        public void SetText(System.Text.StringBuilder sourceText) => text = sourceText?.ToString();
        public void SetText(char[] sourceText) => text = sourceText == null ? string.Empty : new string(sourceText);
        public string GetParsedText() => System.Text.RegularExpressions.Regex.Replace(_text, "<[^>]*>", string.Empty);

        /// <summary>TextMeshPro's {0:2} placeholders: argument index, then decimals.</summary>
        private static string Format(string source, params float[] args)
        {
            return System.Text.RegularExpressions.Regex.Replace(source ?? string.Empty, @"\{(\d)(?::(\d))?\}", m =>
            {
                int index = m.Groups[1].Value[0] - '0';
                if (index >= args.Length) return m.Value;
                int decimals = m.Groups[2].Success ? m.Groups[2].Value[0] - '0' : 0;
                return args[index].ToString("F" + decimals, System.Globalization.CultureInfo.InvariantCulture);
            });
        }

        /// <summary>
        /// No mesh is built: the cached textInfo is dropped and rebuilt on the next read.
        /// TextMeshPro regenerates the mesh and textInfo at once.
        /// </summary>
        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
        {
            _textInfo = null;
            havePropertiesChanged = false;
        }

        /// <summary>
        /// Empty in this stub; TextMeshPro recomputes the mesh padding from the material.
        /// </summary>
        public void UpdateMeshPadding() { }
        public void SetVerticesDirtyTMP() => SetVerticesDirty();
    }

    /// <summary>TextMeshPro text on a canvas.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>TextMeshPro text in the world.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
    }

    public static class TMP_TextUtilities
    {
        /// <summary>No glyph positions are known, so no link is ever under a point.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) => -1;
        /// <summary>
        /// Characters and words likewise always give -1, as no glyph positions exist. TextMeshPro
        /// hit-tests the laid-out characters.
        /// </summary>
        public static int FindIntersectingCharacter(TMP_Text text, Vector3 position, Camera camera, bool visibleOnly) => -1;
        public static int FindIntersectingWord(TMP_Text text, Vector3 position, Camera camera) => -1;
    }

    /// <summary>A TextMeshPro input field: text kept; events raised by setting text, submit and focus changes.</summary>
    public class TMP_InputField : Selectable, ISubmitHandler, IPointerClickHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Digit, Integer, Decimal, Alphanumeric, Name, Regex, EmailAddress, CustomValidator }

        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }
        [Serializable] public class TextSelectionEvent : UnityEvent<string, int, int> { }
        [Serializable] public class TouchScreenKeyboardEvent : UnityEvent<int> { }

        private string _text = string.Empty;

        public TMP_Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public RectTransform textViewport { get; set; }
        public TMP_FontAsset fontAsset { get; set; }
        public float pointSize { get; set; }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public LineType lineType { get; set; }
        public InputType inputType { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public bool readOnly { get; set; }
        public bool richText { get; set; } = true;
        public bool isFocused { get; private set; }
        public bool shouldHideMobileInput { get; set; }
        public bool onFocusSelectAll { get; set; } = true;
        public bool resetOnDeActivation { get; set; } = true;
        public bool restoreOriginalTextOnEscape { get; set; } = true;
        public int caretPosition { get; set; }
        public int stringPosition { get; set; }
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public SelectionEvent onSelect { get; set; } = new SelectionEvent();
        public SelectionEvent onDeselect { get; set; } = new SelectionEvent();
        public TextSelectionEvent onTextSelection { get; set; } = new TextSelectionEvent();
        public TextSelectionEvent onEndTextSelection { get; set; } = new TextSelectionEvent();
        public TouchScreenKeyboardEvent onTouchScreenKeyboardStatusChanged { get; set; } = new TouchScreenKeyboardEvent();

        public string text { get => _text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string input) => SetText(input, false);

        private void SetText(string value, bool sendCallback)
        {
            value = value ?? string.Empty;
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (_text == value) return;
            _text = value;
            if (textComponent != null) textComponent.text = value;
            caretPosition = stringPosition = Math.Min(caretPosition, value.Length);
            if (sendCallback) onValueChanged.Invoke(value);
        }

        public void ActivateInputField()
        {
            if (isFocused) return;
            isFocused = true;
            onSelect.Invoke(_text);
        }

        public void DeactivateInputField(bool clearSelection = false)
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(_text);
            onDeselect.Invoke(_text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            onSubmit.Invoke(_text);
        }

        public virtual void OnPointerClick(PointerEventData eventData) => ActivateInputField();
        public void MoveTextEnd(bool shift) => caretPosition = stringPosition = _text.Length;
        public void MoveTextStart(bool shift) => caretPosition = stringPosition = 0;
        /// <summary>
        /// Does nothing here. TextMeshPro's input field refreshes its text component and caret.
        /// </summary>
        public void ForceLabelUpdate() { }
    }

    /// <summary>A TextMeshPro drop-down list of options; value invokes onValueChanged when it changes.</summary>
    public class TMP_Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public OptionData(string text, Sprite image, Color color) { this.text = text; this.image = image; this.color = color; }
            public string text { get; set; }
            public Sprite image { get; set; }
            public Color color { get; set; } = Color.white;
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        private int _value;

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public TMP_Text captionText { get; set; }
        public Image captionImage { get; set; }
        public TMP_Text itemText { get; set; }
        public Image itemImage { get; set; }
        public RectTransform template { get; set; }
        public Graphic placeholder { get; set; }
        public float alphaFadeSpeed { get; set; } = 0.15f;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public bool IsExpanded { get; private set; }
        public int value { get => _value; set => Set(value, true); }

        public void SetValueWithoutNotify(int input) => Set(input, false);

        private void Set(int input, bool sendCallback)
        {
            int v = options.Count == 0 ? 0 : Mathf.Clamp(input, 0, options.Count - 1);
            if (_value == v) return;
            _value = v;
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(v);
        }

        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = options.Count > 0 && _value < options.Count ? options[_value].text : string.Empty;
            if (captionImage != null) captionImage.sprite = options.Count > 0 && _value < options.Count ? options[_value].image : null;
        }

        public void AddOptions(List<OptionData> options) { this.options.AddRange(options); RefreshShownValue(); }
        public void AddOptions(List<string> options) { this.options.AddRange(options.Select(o => new OptionData(o))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> options) { this.options.AddRange(options.Select(o => new OptionData(o))); RefreshShownValue(); }

        public void ClearOptions()
        {
            options.Clear();
            _value = 0;
            RefreshShownValue();
        }

        /// <summary>
        /// Only the IsExpanded flag changes, and no list is built from template. TextMeshPro
        /// instantiates the drop-down list with one item per option.
        /// </summary>
        public void Show() => IsExpanded = true;
        public void Hide() => IsExpanded = false;
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        public virtual void OnSubmit(BaseEventData eventData) => Show();
        public virtual void OnCancel(BaseEventData eventData) => Hide();
    }
}
