// Stand-in for the engine's UI (UnityEngine.UIElements): style values, kept as set; no style sheets resolved, no layout computed.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    public enum StyleKeyword { Undefined, Null, Auto, None, Initial }
    public enum LengthUnit { Pixel, Percent }
    public enum AngleUnit { Degree, Gradian, Radian, Turn }
    public enum TimeUnit { Second, Millisecond }
    public enum DisplayStyle { Flex, None }
    public enum Visibility { Visible, Hidden }
    public enum Position { Relative, Absolute }
    public enum Overflow { Visible, Hidden }
    public enum OverflowClipBox { PaddingBox, ContentBox }
    public enum FlexDirection { Column, ColumnReverse, Row, RowReverse }
    public enum Wrap { NoWrap, Wrap, WrapReverse }
    public enum Align { Auto, FlexStart, Center, FlexEnd, Stretch }
    public enum Justify { FlexStart, Center, FlexEnd, SpaceBetween, SpaceAround, SpaceEvenly }
    public enum WhiteSpace { Normal, NoWrap }
    public enum TextOverflow { Clip, Ellipsis }
    public enum TextOverflowPosition { End, Start, Middle }
    public enum BackgroundPositionKeyword { Center, Top, Bottom, Left, Right }
    /// <summary>
    /// RepeatX and RepeatY are extra members here that Unity's Repeat enum does not have, and
    /// placing them ahead of Repeat also moves that member to a later integer value.
    /// </summary>
    public enum Repeat { NoRepeat, Space, Round, RepeatX, RepeatY, Repeat }
    public enum BackgroundSizeType { Contain, Cover, Length }
    /// <summary>
    /// Only the first five easing modes exist in this stub. Unity's EasingMode goes on with sine,
    /// cubic, circle, elastic, back and bounce variants, so code that names those does not build
    /// against it.
    /// </summary>
    public enum EasingMode { Ease, EaseIn, EaseOut, EaseInOut, Linear }

    /// <summary>A length in pixels or percent, or a keyword.</summary>
    public struct Length : IEquatable<Length>
    {
        public float value { get; set; }
        public LengthUnit unit { get; set; }
        private bool _auto;
        private bool _none;

        public Length(float value) : this(value, LengthUnit.Pixel) { }
        public Length(float value, LengthUnit unit) { this.value = value; this.unit = unit; _auto = false; _none = false; }

        public static Length Percent(float value) => new Length(value, LengthUnit.Percent);
        public static Length Pixels(float value) => new Length(value, LengthUnit.Pixel);
        public static Length Auto() => new Length { _auto = true };
        public static Length None() => new Length { _none = true };
        public bool IsAuto() => _auto;
        public bool IsNone() => _none;

        public static implicit operator Length(float value) => new Length(value);
        public static bool operator ==(Length a, Length b) => a.Equals(b);
        public static bool operator !=(Length a, Length b) => !a.Equals(b);
        public bool Equals(Length other) => value.Equals(other.value) && unit == other.unit && _auto == other._auto && _none == other._none;
        public override bool Equals(object obj) => obj is Length l && Equals(l);
        public override int GetHashCode() => value.GetHashCode() ^ (int)unit;
        public override string ToString() => _auto ? "auto" : _none ? "none" : unit == LengthUnit.Percent ? value + "%" : value + "px";
    }

    /// <summary>An angle with its unit.</summary>
    public struct Angle : IEquatable<Angle>
    {
        public float value { get; set; }
        public AngleUnit unit { get; set; }

        public Angle(float value) : this(value, AngleUnit.Degree) { }
        public Angle(float value, AngleUnit unit) { this.value = value; this.unit = unit; }

        public static Angle Degrees(float value) => new Angle(value, AngleUnit.Degree);
        public static Angle Radians(float value) => new Angle(value, AngleUnit.Radian);
        public static Angle Turns(float value) => new Angle(value, AngleUnit.Turn);
        public static Angle Gradians(float value) => new Angle(value, AngleUnit.Gradian);

        public float ToDegrees()
        {
            switch (unit)
            {
                case AngleUnit.Radian: return value * 180f / (float)Math.PI;
                case AngleUnit.Gradian: return value * 360f / 400f;
                case AngleUnit.Turn: return value * 360f;
                default: return value;
            }
        }

        public float ToRadians() => ToDegrees() * (float)Math.PI / 180f;
        public static implicit operator Angle(float value) => new Angle(value);
        public static bool operator ==(Angle a, Angle b) => a.Equals(b);
        public static bool operator !=(Angle a, Angle b) => !a.Equals(b);
        public bool Equals(Angle other) => value.Equals(other.value) && unit == other.unit;
        public override bool Equals(object obj) => obj is Angle a && Equals(a);
        public override int GetHashCode() => value.GetHashCode() ^ (int)unit;
        public override string ToString() => value + unit.ToString().ToLowerInvariant();
    }

    /// <summary>A duration with its unit.</summary>
    public struct TimeValue : IEquatable<TimeValue>
    {
        public float value { get; set; }
        public TimeUnit unit { get; set; }

        public TimeValue(float value) : this(value, TimeUnit.Second) { }
        public TimeValue(float value, TimeUnit unit) { this.value = value; this.unit = unit; }

        public static implicit operator TimeValue(float value) => new TimeValue(value);
        public bool Equals(TimeValue other) => value.Equals(other.value) && unit == other.unit;
        public override bool Equals(object obj) => obj is TimeValue t && Equals(t);
        public override int GetHashCode() => value.GetHashCode() ^ (int)unit;
    }

    /// <summary>A translation by two lengths and a depth.</summary>
    public struct Translate : IEquatable<Translate>
    {
        public Length x { get; set; }
        public Length y { get; set; }
        public float z { get; set; }

        public Translate(Length x, Length y) : this(x, y, 0f) { }
        public Translate(Length x, Length y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Translate None() => new Translate(0, 0, 0);
        public bool Equals(Translate other) => x == other.x && y == other.y && z.Equals(other.z);
        public override bool Equals(object obj) => obj is Translate t && Equals(t);
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
        public static bool operator ==(Translate a, Translate b) => a.Equals(b);
        public static bool operator !=(Translate a, Translate b) => !a.Equals(b);
    }

    /// <summary>A scale factor per axis.</summary>
    public struct Scale : IEquatable<Scale>
    {
        private Vector3 _value;
        private bool _set;

        public Scale(Vector2 scale) : this(new Vector3(scale.x, scale.y, 1f)) { }
        public Scale(Vector3 scale) { _value = scale; _set = true; }

        public Vector3 value { get => _set ? _value : Vector3.one; set { _value = value; _set = true; } }
        public static Scale None() => new Scale(Vector3.one);
        public bool Equals(Scale other) => value == other.value;
        public override bool Equals(object obj) => obj is Scale s && Equals(s);
        public override int GetHashCode() => value.GetHashCode();
        public static bool operator ==(Scale a, Scale b) => a.Equals(b);
        public static bool operator !=(Scale a, Scale b) => !a.Equals(b);
    }

    /// <summary>A rotation by an angle about an axis (z by default).</summary>
    public struct Rotate : IEquatable<Rotate>
    {
        private Vector3 _axis;

        public Rotate(Angle angle) { this.angle = angle; _axis = new Vector3(0f, 0f, 1f); }
        public Rotate(Angle angle, Vector3 axis) { this.angle = angle; _axis = axis; }

        public Angle angle { get; set; }
        public Vector3 axis { get => _axis == Vector3.zero ? new Vector3(0f, 0f, 1f) : _axis; set => _axis = value; }
        public static Rotate None() => new Rotate(0f);
        public bool Equals(Rotate other) => angle == other.angle && axis == other.axis;
        public override bool Equals(object obj) => obj is Rotate r && Equals(r);
        public override int GetHashCode() => angle.GetHashCode();
        public static bool operator ==(Rotate a, Rotate b) => a.Equals(b);
        public static bool operator !=(Rotate a, Rotate b) => !a.Equals(b);
    }

    /// <summary>The point that rotate and scale turn about.</summary>
    public struct TransformOrigin : IEquatable<TransformOrigin>
    {
        public TransformOrigin(Length x, Length y) : this(x, y, 0f) { }
        public TransformOrigin(Length x, Length y, float z) { this.x = x; this.y = y; this.z = z; }
        public Length x { get; set; }
        public Length y { get; set; }
        public float z { get; set; }
        public static TransformOrigin Initial() => new TransformOrigin(Length.Percent(50), Length.Percent(50));
        public bool Equals(TransformOrigin other) => x == other.x && y == other.y && z.Equals(other.z);
        public override bool Equals(object obj) => obj is TransformOrigin t && Equals(t);
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
    }

    /// <summary>A background image: a texture, sprite, render texture or vector image.</summary>
    public struct Background : IEquatable<Background>
    {
        public Texture2D texture { get; set; }
        public Sprite sprite { get; set; }
        public RenderTexture renderTexture { get; set; }
        public VectorImage vectorImage { get; set; }

        public static Background FromTexture2D(Texture2D t) => new Background { texture = t };
        public static Background FromSprite(Sprite s) => new Background { sprite = s };
        public static Background FromRenderTexture(RenderTexture rt) => new Background { renderTexture = rt };
        public static Background FromVectorImage(VectorImage vi) => new Background { vectorImage = vi };
        public Object GetSelectedImage() => (Object)texture ?? (Object)sprite ?? (Object)renderTexture ?? vectorImage;
        public bool IsEmpty() => GetSelectedImage() == null;

        public static implicit operator Background(Texture2D v) => FromTexture2D(v);
        public bool Equals(Background other) => ReferenceEquals(texture, other.texture) && ReferenceEquals(sprite, other.sprite)
            && ReferenceEquals(renderTexture, other.renderTexture) && ReferenceEquals(vectorImage, other.vectorImage);
        public override bool Equals(object obj) => obj is Background b && Equals(b);
        public override int GetHashCode() => GetSelectedImage()?.GetHashCode() ?? 0;
        public static bool operator ==(Background a, Background b) => a.Equals(b);
        public static bool operator !=(Background a, Background b) => !a.Equals(b);
    }

    /// <summary>Where the background sits along one axis.</summary>
    public struct BackgroundPosition : IEquatable<BackgroundPosition>
    {
        public BackgroundPosition(BackgroundPositionKeyword keyword) { this.keyword = keyword; offset = new Length(0); }
        public BackgroundPosition(BackgroundPositionKeyword keyword, Length offset) { this.keyword = keyword; this.offset = offset; }
        public BackgroundPositionKeyword keyword { get; set; }
        public Length offset { get; set; }
        public bool Equals(BackgroundPosition other) => keyword == other.keyword && offset == other.offset;
        public override bool Equals(object obj) => obj is BackgroundPosition b && Equals(b);
        public override int GetHashCode() => (int)keyword ^ offset.GetHashCode();
    }

    /// <summary>How the background repeats along each axis.</summary>
    public struct BackgroundRepeat : IEquatable<BackgroundRepeat>
    {
        public BackgroundRepeat(Repeat repeatX, Repeat repeatY) { x = repeatX; y = repeatY; }
        public Repeat x { get; set; }
        public Repeat y { get; set; }
        public bool Equals(BackgroundRepeat other) => x == other.x && y == other.y;
        public override bool Equals(object obj) => obj is BackgroundRepeat b && Equals(b);
        public override int GetHashCode() => (int)x ^ ((int)y << 4);
    }

    /// <summary>The size of the background.</summary>
    public struct BackgroundSize : IEquatable<BackgroundSize>
    {
        public BackgroundSize(Length sizeX, Length sizeY) { x = sizeX; y = sizeY; sizeType = BackgroundSizeType.Length; }
        public BackgroundSize(BackgroundSizeType sizeType) { x = default; y = default; this.sizeType = sizeType; }
        public BackgroundSizeType sizeType { get; set; }
        public Length x { get; set; }
        public Length y { get; set; }
        public bool Equals(BackgroundSize other) => sizeType == other.sizeType && x == other.x && y == other.y;
        public override bool Equals(object obj) => obj is BackgroundSize b && Equals(b);
        public override int GetHashCode() => (int)sizeType ^ x.GetHashCode();
    }

    /// <summary>A mouse cursor made from a texture.</summary>
    public struct Cursor : IEquatable<Cursor>
    {
        public Texture2D texture { get; set; }
        public Vector2 hotspot { get; set; }
        public bool Equals(Cursor other) => ReferenceEquals(texture, other.texture) && hotspot == other.hotspot;
        public override bool Equals(object obj) => obj is Cursor c && Equals(c);
        public override int GetHashCode() => texture?.GetHashCode() ?? 0;
    }

    /// <summary>A style name that transitions name.</summary>
    public struct StylePropertyName : IEquatable<StylePropertyName>
    {
        private readonly string _name;
        public StylePropertyName(string name) { _name = name; }
        public static bool IsNullOrEmpty(StylePropertyName n) => string.IsNullOrEmpty(n._name);
        public static implicit operator StylePropertyName(string name) => new StylePropertyName(name);
        public bool Equals(StylePropertyName other) => _name == other._name;
        public override bool Equals(object obj) => obj is StylePropertyName n && Equals(n);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name;
        public static bool operator ==(StylePropertyName a, StylePropertyName b) => a.Equals(b);
        public static bool operator !=(StylePropertyName a, StylePropertyName b) => !a.Equals(b);
    }

    /// <summary>An easing of a transition.</summary>
    public struct EasingFunction : IEquatable<EasingFunction>
    {
        public EasingFunction(EasingMode mode) { this.mode = mode; }
        public EasingMode mode { get; set; }
        public static implicit operator EasingFunction(EasingMode mode) => new EasingFunction(mode);
        public bool Equals(EasingFunction other) => mode == other.mode;
        public override bool Equals(object obj) => obj is EasingFunction e && Equals(e);
        public override int GetHashCode() => (int)mode;
    }

    /// <summary>A style value: a value or a keyword.</summary>
    public interface IStyleValue<T>
    {
        T value { get; set; }
        StyleKeyword keyword { get; set; }
    }

    /// <summary>Shared code of the StyleX values.</summary>
    public static class StyleValueText
    {
        internal static string Of<T>(StyleKeyword keyword, T value) => keyword == StyleKeyword.Undefined ? value?.ToString() : keyword.ToString();
    }

    public struct StyleLength : IStyleValue<Length>, IEquatable<StyleLength>
    {
        public StyleLength(float v) : this(new Length(v)) { }
        public StyleLength(Length v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleLength(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public Length value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleLength(StyleKeyword keyword) => new StyleLength(keyword);
        public static implicit operator StyleLength(float v) => new StyleLength(v);
        public static implicit operator StyleLength(Length v) => new StyleLength(v);
        public static bool operator ==(StyleLength a, StyleLength b) => a.Equals(b);
        public static bool operator !=(StyleLength a, StyleLength b) => !a.Equals(b);
        public bool Equals(StyleLength other) => keyword == other.keyword && value == other.value;
        public override bool Equals(object obj) => obj is StyleLength s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
        public override string ToString() => StyleValueText.Of(keyword, value);
    }

    public struct StyleFloat : IStyleValue<float>, IEquatable<StyleFloat>
    {
        public StyleFloat(float v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleFloat(StyleKeyword keyword) { value = 0f; this.keyword = keyword; }
        public float value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleFloat(StyleKeyword keyword) => new StyleFloat(keyword);
        public static implicit operator StyleFloat(float v) => new StyleFloat(v);
        public static bool operator ==(StyleFloat a, StyleFloat b) => a.Equals(b);
        public static bool operator !=(StyleFloat a, StyleFloat b) => !a.Equals(b);
        public bool Equals(StyleFloat other) => keyword == other.keyword && value.Equals(other.value);
        public override bool Equals(object obj) => obj is StyleFloat s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
        public override string ToString() => StyleValueText.Of(keyword, value);
    }

    public struct StyleInt : IStyleValue<int>, IEquatable<StyleInt>
    {
        public StyleInt(int v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleInt(StyleKeyword keyword) { value = 0; this.keyword = keyword; }
        public int value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleInt(StyleKeyword keyword) => new StyleInt(keyword);
        public static implicit operator StyleInt(int v) => new StyleInt(v);
        public static bool operator ==(StyleInt a, StyleInt b) => a.Equals(b);
        public static bool operator !=(StyleInt a, StyleInt b) => !a.Equals(b);
        public bool Equals(StyleInt other) => keyword == other.keyword && value == other.value;
        public override bool Equals(object obj) => obj is StyleInt s && Equals(s);
        public override int GetHashCode() => value ^ (int)keyword;
    }

    public struct StyleColor : IStyleValue<Color>, IEquatable<StyleColor>
    {
        public StyleColor(Color v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleColor(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public Color value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleColor(StyleKeyword keyword) => new StyleColor(keyword);
        public static implicit operator StyleColor(Color v) => new StyleColor(v);
        public static bool operator ==(StyleColor a, StyleColor b) => a.Equals(b);
        public static bool operator !=(StyleColor a, StyleColor b) => !a.Equals(b);
        public static bool operator ==(StyleColor a, Color b) => a.keyword == StyleKeyword.Undefined && a.value == b;
        public static bool operator !=(StyleColor a, Color b) => !(a == b);
        public bool Equals(StyleColor other) => keyword == other.keyword && value == other.value;
        public override bool Equals(object obj) => obj is StyleColor s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
        public override string ToString() => StyleValueText.Of(keyword, value);
    }

    public struct StyleEnum<T> : IStyleValue<T>, IEquatable<StyleEnum<T>> where T : struct, IConvertible
    {
        public StyleEnum(T v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleEnum(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public T value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleEnum<T>(StyleKeyword keyword) => new StyleEnum<T>(keyword);
        public static implicit operator StyleEnum<T>(T v) => new StyleEnum<T>(v);
        public static bool operator ==(StyleEnum<T> a, StyleEnum<T> b) => a.Equals(b);
        public static bool operator !=(StyleEnum<T> a, StyleEnum<T> b) => !a.Equals(b);
        public bool Equals(StyleEnum<T> other) => keyword == other.keyword && EqualityComparer<T>.Default.Equals(value, other.value);
        public override bool Equals(object obj) => obj is StyleEnum<T> s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
        public override string ToString() => StyleValueText.Of(keyword, value);
    }

    public struct StyleBackground : IStyleValue<Background>, IEquatable<StyleBackground>
    {
        public StyleBackground(Background v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleBackground(Texture2D v) : this(Background.FromTexture2D(v)) { }
        public StyleBackground(Sprite v) : this(Background.FromSprite(v)) { }
        public StyleBackground(VectorImage v) : this(Background.FromVectorImage(v)) { }
        public StyleBackground(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public Background value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleBackground(StyleKeyword keyword) => new StyleBackground(keyword);
        public static implicit operator StyleBackground(Background v) => new StyleBackground(v);
        public static implicit operator StyleBackground(Texture2D v) => new StyleBackground(v);
        public static bool operator ==(StyleBackground a, StyleBackground b) => a.Equals(b);
        public static bool operator !=(StyleBackground a, StyleBackground b) => !a.Equals(b);
        public bool Equals(StyleBackground other) => keyword == other.keyword && value == other.value;
        public override bool Equals(object obj) => obj is StyleBackground s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
    }

    public struct StyleTranslate : IStyleValue<Translate>, IEquatable<StyleTranslate>
    {
        public StyleTranslate(Translate v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleTranslate(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public Translate value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleTranslate(StyleKeyword keyword) => new StyleTranslate(keyword);
        public static implicit operator StyleTranslate(Translate v) => new StyleTranslate(v);
        public static bool operator ==(StyleTranslate a, StyleTranslate b) => a.Equals(b);
        public static bool operator !=(StyleTranslate a, StyleTranslate b) => !a.Equals(b);
        public bool Equals(StyleTranslate other) => keyword == other.keyword && value == other.value;
        public override bool Equals(object obj) => obj is StyleTranslate s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
    }

    public struct StyleScale : IStyleValue<Scale>, IEquatable<StyleScale>
    {
        public StyleScale(Scale v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleScale(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public Scale value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleScale(StyleKeyword keyword) => new StyleScale(keyword);
        public static implicit operator StyleScale(Scale v) => new StyleScale(v);
        public static bool operator ==(StyleScale a, StyleScale b) => a.Equals(b);
        public static bool operator !=(StyleScale a, StyleScale b) => !a.Equals(b);
        public bool Equals(StyleScale other) => keyword == other.keyword && value == other.value;
        public override bool Equals(object obj) => obj is StyleScale s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
    }

    public struct StyleRotate : IStyleValue<Rotate>, IEquatable<StyleRotate>
    {
        public StyleRotate(Rotate v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleRotate(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public Rotate value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleRotate(StyleKeyword keyword) => new StyleRotate(keyword);
        public static implicit operator StyleRotate(Rotate v) => new StyleRotate(v);
        public static bool operator ==(StyleRotate a, StyleRotate b) => a.Equals(b);
        public static bool operator !=(StyleRotate a, StyleRotate b) => !a.Equals(b);
        public bool Equals(StyleRotate other) => keyword == other.keyword && value == other.value;
        public override bool Equals(object obj) => obj is StyleRotate s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;
    }

    public struct StyleTransformOrigin : IStyleValue<TransformOrigin>, IEquatable<StyleTransformOrigin>
    {
        public static bool operator ==(StyleTransformOrigin a, StyleTransformOrigin b) => a.Equals(b);
        public static bool operator !=(StyleTransformOrigin a, StyleTransformOrigin b) => !a.Equals(b);
        public bool Equals(StyleTransformOrigin other) => keyword == other.keyword && value.Equals(other.value);
        public override bool Equals(object obj) => obj is StyleTransformOrigin s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;

        public StyleTransformOrigin(TransformOrigin v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleTransformOrigin(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public TransformOrigin value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleTransformOrigin(StyleKeyword keyword) => new StyleTransformOrigin(keyword);
        public static implicit operator StyleTransformOrigin(TransformOrigin v) => new StyleTransformOrigin(v);
    }

    public struct StyleBackgroundPosition : IStyleValue<BackgroundPosition>, IEquatable<StyleBackgroundPosition>
    {
        public static bool operator ==(StyleBackgroundPosition a, StyleBackgroundPosition b) => a.Equals(b);
        public static bool operator !=(StyleBackgroundPosition a, StyleBackgroundPosition b) => !a.Equals(b);
        public bool Equals(StyleBackgroundPosition other) => keyword == other.keyword && value.Equals(other.value);
        public override bool Equals(object obj) => obj is StyleBackgroundPosition s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;

        public StyleBackgroundPosition(BackgroundPosition v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleBackgroundPosition(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public BackgroundPosition value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleBackgroundPosition(StyleKeyword keyword) => new StyleBackgroundPosition(keyword);
        public static implicit operator StyleBackgroundPosition(BackgroundPosition v) => new StyleBackgroundPosition(v);
    }

    public struct StyleBackgroundRepeat : IStyleValue<BackgroundRepeat>, IEquatable<StyleBackgroundRepeat>
    {
        public static bool operator ==(StyleBackgroundRepeat a, StyleBackgroundRepeat b) => a.Equals(b);
        public static bool operator !=(StyleBackgroundRepeat a, StyleBackgroundRepeat b) => !a.Equals(b);
        public bool Equals(StyleBackgroundRepeat other) => keyword == other.keyword && value.Equals(other.value);
        public override bool Equals(object obj) => obj is StyleBackgroundRepeat s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;

        public StyleBackgroundRepeat(BackgroundRepeat v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleBackgroundRepeat(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public BackgroundRepeat value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleBackgroundRepeat(StyleKeyword keyword) => new StyleBackgroundRepeat(keyword);
        public static implicit operator StyleBackgroundRepeat(BackgroundRepeat v) => new StyleBackgroundRepeat(v);
    }

    public struct StyleBackgroundSize : IStyleValue<BackgroundSize>, IEquatable<StyleBackgroundSize>
    {
        public static bool operator ==(StyleBackgroundSize a, StyleBackgroundSize b) => a.Equals(b);
        public static bool operator !=(StyleBackgroundSize a, StyleBackgroundSize b) => !a.Equals(b);
        public bool Equals(StyleBackgroundSize other) => keyword == other.keyword && value.Equals(other.value);
        public override bool Equals(object obj) => obj is StyleBackgroundSize s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;

        public StyleBackgroundSize(BackgroundSize v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleBackgroundSize(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public BackgroundSize value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleBackgroundSize(StyleKeyword keyword) => new StyleBackgroundSize(keyword);
        public static implicit operator StyleBackgroundSize(BackgroundSize v) => new StyleBackgroundSize(v);
    }

    public struct StyleCursor : IStyleValue<Cursor>, IEquatable<StyleCursor>
    {
        public static bool operator ==(StyleCursor a, StyleCursor b) => a.Equals(b);
        public static bool operator !=(StyleCursor a, StyleCursor b) => !a.Equals(b);
        public bool Equals(StyleCursor other) => keyword == other.keyword && value.Equals(other.value);
        public override bool Equals(object obj) => obj is StyleCursor s && Equals(s);
        public override int GetHashCode() => value.GetHashCode() ^ (int)keyword;

        public StyleCursor(Cursor v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleCursor(StyleKeyword keyword) { value = default; this.keyword = keyword; }
        public Cursor value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleCursor(StyleKeyword keyword) => new StyleCursor(keyword);
        public static implicit operator StyleCursor(Cursor v) => new StyleCursor(v);
    }

    public struct StyleFont : IStyleValue<Font>
    {
        public StyleFont(Font v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleFont(StyleKeyword keyword) { value = null; this.keyword = keyword; }
        public Font value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleFont(StyleKeyword keyword) => new StyleFont(keyword);
        public static implicit operator StyleFont(Font v) => new StyleFont(v);
    }

    public struct StyleList<T> : IStyleValue<List<T>>
    {
        public StyleList(List<T> v) { value = v; keyword = StyleKeyword.Undefined; }
        public StyleList(StyleKeyword keyword) { value = null; this.keyword = keyword; }
        public List<T> value { get; set; }
        public StyleKeyword keyword { get; set; }
        public static implicit operator StyleList<T>(StyleKeyword keyword) => new StyleList<T>(keyword);
        public static implicit operator StyleList<T>(List<T> v) => new StyleList<T>(v);
    }

    /// <summary>The inline style of an element: every value set is kept.</summary>
    public interface IStyle
    {
        StyleEnum<Align> alignContent { get; set; }
        StyleEnum<Align> alignItems { get; set; }
        StyleEnum<Align> alignSelf { get; set; }
        StyleColor backgroundColor { get; set; }
        StyleBackground backgroundImage { get; set; }
        StyleBackgroundPosition backgroundPositionX { get; set; }
        StyleBackgroundPosition backgroundPositionY { get; set; }
        StyleBackgroundRepeat backgroundRepeat { get; set; }
        StyleBackgroundSize backgroundSize { get; set; }
        StyleColor borderBottomColor { get; set; }
        StyleLength borderBottomLeftRadius { get; set; }
        StyleLength borderBottomRightRadius { get; set; }
        StyleFloat borderBottomWidth { get; set; }
        StyleColor borderLeftColor { get; set; }
        StyleFloat borderLeftWidth { get; set; }
        StyleColor borderRightColor { get; set; }
        StyleFloat borderRightWidth { get; set; }
        StyleColor borderTopColor { get; set; }
        StyleLength borderTopLeftRadius { get; set; }
        StyleLength borderTopRightRadius { get; set; }
        StyleFloat borderTopWidth { get; set; }
        StyleLength bottom { get; set; }
        StyleColor color { get; set; }
        StyleCursor cursor { get; set; }
        StyleEnum<DisplayStyle> display { get; set; }
        StyleLength flexBasis { get; set; }
        StyleEnum<FlexDirection> flexDirection { get; set; }
        StyleFloat flexGrow { get; set; }
        StyleFloat flexShrink { get; set; }
        StyleEnum<Wrap> flexWrap { get; set; }
        StyleLength fontSize { get; set; }
        StyleLength height { get; set; }
        StyleEnum<Justify> justifyContent { get; set; }
        StyleLength left { get; set; }
        StyleLength letterSpacing { get; set; }
        StyleLength marginBottom { get; set; }
        StyleLength marginLeft { get; set; }
        StyleLength marginRight { get; set; }
        StyleLength marginTop { get; set; }
        StyleLength maxHeight { get; set; }
        StyleLength maxWidth { get; set; }
        StyleLength minHeight { get; set; }
        StyleLength minWidth { get; set; }
        StyleFloat opacity { get; set; }
        StyleEnum<Overflow> overflow { get; set; }
        StyleLength paddingBottom { get; set; }
        StyleLength paddingLeft { get; set; }
        StyleLength paddingRight { get; set; }
        StyleLength paddingTop { get; set; }
        StyleEnum<Position> position { get; set; }
        StyleLength right { get; set; }
        StyleRotate rotate { get; set; }
        StyleScale scale { get; set; }
        StyleEnum<TextOverflow> textOverflow { get; set; }
        StyleLength top { get; set; }
        StyleTransformOrigin transformOrigin { get; set; }
        StyleList<TimeValue> transitionDelay { get; set; }
        StyleList<TimeValue> transitionDuration { get; set; }
        StyleList<StylePropertyName> transitionProperty { get; set; }
        StyleList<EasingFunction> transitionTimingFunction { get; set; }
        StyleTranslate translate { get; set; }
        StyleColor unityBackgroundImageTintColor { get; set; }
        StyleEnum<ScaleMode> unityBackgroundScaleMode { get; set; }
        StyleEnum<ScaleMode> backgroundScaleMode { get; set; }
        StyleFont unityFont { get; set; }
        StyleEnum<FontStyle> unityFontStyleAndWeight { get; set; }
        StyleEnum<TextAnchor> unityTextAlign { get; set; }
        StyleColor unityTextOutlineColor { get; set; }
        StyleFloat unityTextOutlineWidth { get; set; }
        StyleEnum<Visibility> visibility { get; set; }
        StyleEnum<WhiteSpace> whiteSpace { get; set; }
        StyleLength width { get; set; }
        StyleLength wordSpacing { get; set; }
    }

    /// <summary>The values an element shows, read back from what its style holds (no style sheets, no layout).</summary>
    public interface IResolvedStyle
    {
        Align alignContent { get; }
        Align alignItems { get; }
        Align alignSelf { get; }
        Color backgroundColor { get; }
        Background backgroundImage { get; }
        float borderBottomWidth { get; }
        float borderLeftWidth { get; }
        float borderRightWidth { get; }
        float borderTopWidth { get; }
        float bottom { get; }
        Color color { get; }
        DisplayStyle display { get; }
        FlexDirection flexDirection { get; }
        float flexGrow { get; }
        float flexShrink { get; }
        float fontSize { get; }
        float height { get; }
        Justify justifyContent { get; }
        float left { get; }
        float marginBottom { get; }
        float marginLeft { get; }
        float marginRight { get; }
        float marginTop { get; }
        float opacity { get; }
        float paddingBottom { get; }
        float paddingLeft { get; }
        float paddingRight { get; }
        float paddingTop { get; }
        Position position { get; }
        float right { get; }
        Rotate rotate { get; }
        Scale scale { get; }
        float top { get; }
        Vector3 transformOrigin { get; }
        Vector3 translate { get; }
        Color unityBackgroundImageTintColor { get; }
        TextAnchor unityTextAlign { get; }
        Visibility visibility { get; }
        float width { get; }
    }

    /// <summary>Custom style properties (--name) read from style sheets: none are loaded, so none are found.</summary>
    public interface ICustomStyle
    {
        bool TryGetValue(CustomStyleProperty<float> property, out float value);
        bool TryGetValue(CustomStyleProperty<int> property, out int value);
        bool TryGetValue(CustomStyleProperty<bool> property, out bool value);
        bool TryGetValue(CustomStyleProperty<Color> property, out Color value);
        bool TryGetValue(CustomStyleProperty<Texture2D> property, out Texture2D value);
        bool TryGetValue(CustomStyleProperty<Sprite> property, out Sprite value);
        bool TryGetValue(CustomStyleProperty<VectorImage> property, out VectorImage value);
        bool TryGetValue<T>(CustomStyleProperty<T> property, out T value) where T : Object;
        bool TryGetValue(CustomStyleProperty<string> property, out string value);
    }

    /// <summary>The name of a custom style property.</summary>
    public struct CustomStyleProperty<T> : IEquatable<CustomStyleProperty<T>>
    {
        public CustomStyleProperty(string propertyName) { name = propertyName; }
        public string name { get; private set; }
        public bool Equals(CustomStyleProperty<T> other) => name == other.name;
        public override bool Equals(object obj) => obj is CustomStyleProperty<T> p && Equals(p);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }
}
