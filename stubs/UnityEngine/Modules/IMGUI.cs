// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine.IMGUIModule): styles keep their settings; layout calls draw nothing;
// the frame loop's GUI pass calls OnGUI and keeps the texts of the labels it drew, and a button or toggle answers a click that the legacy input (Input.ClickGUI) queued for its label.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's immediate-mode GUI. GUIPass.Run invokes each behaviour's OnGUI under one
    /// MouseUp or Repaint event. GUI.Label records its text in DrawnLabels. Buttons, toggles and
    /// toolbars consume clicks that Input queued for their label text. Every other control draws
    /// nothing and returns the value passed in.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextClipping { Overflow, Clip }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
        DragUpdated = 9, DragPerform = 10, DragExited = 15, Ignore = 11, Used = 12, ValidateCommand = 13, ExecuteCommand = 14, ContextClick = 16,
    }

    /// <summary>The current GUI event; outside an OnGUI pass it is a Layout event.</summary>
    public sealed class Event
    {
        public static Event current { get; set; } = new Event { type = EventType.Layout };
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public Vector2 delta { get; set; }
        public int button { get; set; }
        public int clickCount { get; set; }
        public char character { get; set; }
        public bool shift { get; set; }
        public bool control { get; set; }
        public bool alt { get; set; }
        public bool command { get; set; }
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag;
        public void Use() => type = EventType.Used;
    }

    /// <summary>The engine's GUI pass after LateUpdate: OnGUI on each enabled behaviour, under a MouseUp event when clicks are queued, else Repaint.</summary>
    internal static class GUIPass
    {
        internal static void Run(IEnumerable<MonoBehaviour> behaviours)
        {
            // Each behaviour's OnGUI runs once per pass here, under a single event type; Unity
            // calls OnGUI several times per frame, for Layout, Repaint and each input event.
            EventType type = Input.HasGUIClicks ? EventType.MouseUp : EventType.Repaint;
            GUI.drawnLabels.Clear();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (Messages.FindNoArg(mb.GetType(), "OnGUI") != null)
                {
                    Event.current = new Event { type = type };
                    Messages.Invoke(mb, "OnGUI");
                }
            }
            Event.current = new Event { type = EventType.Layout };
            Input.EndGUIPass();
        }

        /// <summary>Whether the enabled control with this label takes a queued click (once).</summary>
        internal static bool Clicked(string label)
        {
            if (GUI.enabled && label != null && Input.TakeGUIClick(label))
            {
                GUI.changed = true;
                return true;
            }
            return false;
        }

        internal static int Pick(int selected, string[] texts)
        {
            for (int i = 0; texts != null && i < texts.Length; i++)
            {
                if (Clicked(texts[i]))
                {
                    return i;
                }
            }
            return selected;
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    public sealed class RectOffset
    {
        public RectOffset() { }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    /// <summary>A GUI style: its settings are kept.</summary>
    public sealed class GUIStyle
    {
        public GUIStyle() { }

        /// <summary>
        /// Unlike Unity's copy constructor, this one does not copy clipping, imagePosition, the
        /// hover, active, focused and onNormal states, or margin, padding and border, so the copy
        /// keeps its defaults for those.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            richText = other.richText;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            stretchWidth = other.stretchWidth;
            stretchHeight = other.stretchHeight;
        }

        public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };
        public static GUIStyle none { get; } = new GUIStyle { name = "none" };

        public string name { get; set; } = string.Empty;
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; } = true;
        public bool stretchHeight { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public GUIStyleState onNormal { get; set; } = new GUIStyleState();
        public RectOffset margin { get; set; } = new RectOffset();
        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset border { get; set; } = new RectOffset();
        /// <summary>
        /// Size comes from a fixed rule, not from font metrics as in Unity: "Play" at fontSize 14
        /// gives 4 × 7 = 28 wide by 14 high, and at fontSize 0 it gives 4 by 1.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2((content?.text?.Length ?? 0) * Math.Max(1, fontSize / 2), Math.Max(1, fontSize));
        public float CalcHeight(GUIContent content, float width) => Math.Max(1, fontSize);
    }

    public class GUIContent
    {
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(Texture image) { this.image = image; }
        public static GUIContent none { get; } = new GUIContent(string.Empty);
        public string text { get; set; } = string.Empty;
        public string tooltip { get; set; } = string.Empty;
        public Texture image { get; set; }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
        public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
        public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
        /// <summary>
        /// Always returns a new style that carries the name, unlike Unity, which looks the style up
        /// in the skin; FindStyle here likewise never gives null, where Unity does for an unknown
        /// name.
        /// </summary>
        public GUIStyle GetStyle(string styleName) => new GUIStyle { name = styleName };
        public GUIStyle FindStyle(string styleName) => new GUIStyle { name = styleName };
    }

    public class Font : Object
    {
        public int fontSize { get; set; }
        public bool dynamic => true;
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font { name = fontname, fontSize = size };
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption(string kind, object value)
        {
            Kind = kind;
            Value = value;
        }

        internal string Kind { get; }
        internal object Value { get; }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; buttons and toggles answer the queued clicks for their labels, windows draw their contents, fields return the values given.</summary>
    public class GUI
    {
        private static GUISkin _skin;
        public static GUISkin skin { get => _skin ?? (_skin = ScriptableObject.CreateInstance<GUISkin>()); set => _skin = value; }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static string tooltip { get; set; }
        internal static readonly List<string> drawnLabels = new List<string>();
        /// <summary>The texts of the labels the last GUI pass drew, in order (kept; nothing is drawn).</summary>
        public static IReadOnlyList<string> DrawnLabels => drawnLabels;
        public static void Label(Rect position, string text) => drawnLabels.Add(text);
        public static void Label(Rect position, string text, GUIStyle style) => drawnLabels.Add(text);
        public static void Label(Rect position, GUIContent content) => drawnLabels.Add(content?.text);
        public static void Label(Rect position, GUIContent content, GUIStyle style) => drawnLabels.Add(content?.text);
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content) { }
        public static bool Button(Rect position, string text) => GUIPass.Clicked(text);
        public static bool Button(Rect position, string text, GUIStyle style) => GUIPass.Clicked(text);
        public static bool Button(Rect position, GUIContent content) => GUIPass.Clicked(content?.text);
        public static bool Toggle(Rect position, bool value, string text) => GUIPass.Clicked(text) ? !value : value;
        public static string TextField(Rect position, string text) => text;
        public static string TextField(Rect position, string text, GUIStyle style) => text;
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            // The window function runs at once and the rectangle comes back unchanged; Unity runs
            // it later in its own window pass and returns the possibly dragged rectangle.
            func?.Invoke(id);
            return clientRect;
        }
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
        public static void EndScrollView() { }
        public static void FocusControl(string name) { }
        public static void SetNextControlName(string name) { }
        public static string GetNameOfFocusedControl() => string.Empty;
        public delegate void WindowFunction(int id);
    }

    /// <summary>Automatic layout on top of GUI: nothing is drawn; controls answer as GUI's do.</summary>
    public class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption("Width", width);
        public static GUILayoutOption MinWidth(float minWidth) => new GUILayoutOption("MinWidth", minWidth);
        public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption("MaxWidth", maxWidth);
        public static GUILayoutOption Height(float height) => new GUILayoutOption("Height", height);
        public static GUILayoutOption MinHeight(float minHeight) => new GUILayoutOption("MinHeight", minHeight);
        public static GUILayoutOption MaxHeight(float maxHeight) => new GUILayoutOption("MaxHeight", maxHeight);
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption("ExpandWidth", expand);
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption("ExpandHeight", expand);
        /// <summary>
        /// GUILayout labels are not added to GUI.DrawnLabels, unlike the GUI.Label overloads.
        /// </summary>
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Box(GUIContent content, params GUILayoutOption[] options) { }
        public static void Box(Texture image, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => GUIPass.Clicked(text);
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUIPass.Clicked(text);
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => GUIPass.Clicked(content?.text);
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => GUIPass.Clicked(content?.text);
        /// <summary>
        /// A texture-only button has no label to match a queued click, so it is never pressed.
        /// </summary>
        public static bool Button(Texture image, params GUILayoutOption[] options) => false;
        /// <summary>
        /// Answers a queued click once, whereas Unity's RepeatButton stays true on every frame the
        /// button is held.
        /// </summary>
        public static bool RepeatButton(string text, params GUILayoutOption[] options) => GUIPass.Clicked(text);
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUIPass.Clicked(text) ? !value : value;
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) => GUIPass.Clicked(text) ? !value : value;
        public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) => GUIPass.Clicked(content?.text) ? !value : value;
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) => GUIPass.Pick(selected, texts);
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) => GUIPass.Pick(selected, texts);
        /// <summary>
        /// Text fields, text areas, password fields and sliders return their input unchanged; Unity
        /// would apply the user's keyboard or mouse edits.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options) => text;
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) => text;
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) => text;
        public static string TextArea(string text, params GUILayoutOption[] options) => text;
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) => password;
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;
        public static float VerticalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void BeginArea(Rect screenRect, string text) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) => GUI.Window(id, screenRect, func, text);
    }
}
