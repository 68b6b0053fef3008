// Stand-in for the engine's UI (UnityEngine.UIElements): the inline style an element keeps, and its resolved values read back from it (visibility, color, font size and text align inherited from the parent).
namespace UnityEngine.UIElements
{
    /// <summary>The inline style of one element: each value kept as set.</summary>
    internal sealed class InlineStyle : IStyle
    {
        public StyleEnum<Align> alignContent { get; set; }
        public StyleEnum<Align> alignItems { get; set; }
        public StyleEnum<Align> alignSelf { get; set; }
        public StyleColor backgroundColor { get; set; }
        public StyleBackground backgroundImage { get; set; }
        public StyleBackgroundPosition backgroundPositionX { get; set; }
        public StyleBackgroundPosition backgroundPositionY { get; set; }
        public StyleBackgroundRepeat backgroundRepeat { get; set; }
        public StyleBackgroundSize backgroundSize { get; set; }
        public StyleColor borderBottomColor { get; set; }
        public StyleLength borderBottomLeftRadius { get; set; }
        public StyleLength borderBottomRightRadius { get; set; }
        public StyleFloat borderBottomWidth { get; set; }
        public StyleColor borderLeftColor { get; set; }
        public StyleFloat borderLeftWidth { get; set; }
        public StyleColor borderRightColor { get; set; }
        public StyleFloat borderRightWidth { get; set; }
        public StyleColor borderTopColor { get; set; }
        public StyleLength borderTopLeftRadius { get; set; }
        public StyleLength borderTopRightRadius { get; set; }
        public StyleFloat borderTopWidth { get; set; }
        public StyleLength bottom { get; set; }
        private StyleColor _color;
        public StyleColor color { get => _color; set { _color = value; Set.Add(nameof(color)); } }
        public StyleCursor cursor { get; set; }
        public StyleEnum<DisplayStyle> display { get; set; }
        public StyleLength flexBasis { get; set; }
        public StyleEnum<FlexDirection> flexDirection { get; set; }
        public StyleFloat flexGrow { get; set; }
        public StyleFloat flexShrink { get; set; }
        public StyleEnum<Wrap> flexWrap { get; set; }
        private StyleLength _fontSize;
        public StyleLength fontSize { get => _fontSize; set { _fontSize = value; Set.Add(nameof(fontSize)); } }
        public StyleLength height { get; set; }
        public StyleEnum<Justify> justifyContent { get; set; }
        public StyleLength left { get; set; }
        public StyleLength letterSpacing { get; set; }
        public StyleLength marginBottom { get; set; }
        public StyleLength marginLeft { get; set; }
        public StyleLength marginRight { get; set; }
        public StyleLength marginTop { get; set; }
        public StyleLength maxHeight { get; set; }
        public StyleLength maxWidth { get; set; }
        public StyleLength minHeight { get; set; }
        public StyleLength minWidth { get; set; }
        /// <summary>The inherited properties that were given a value (a keyword resets them to the inherited one).</summary>
        internal readonly System.Collections.Generic.HashSet<string> Set = new System.Collections.Generic.HashSet<string>();
        private StyleFloat _opacity;
        internal bool opacitySet;
        public StyleFloat opacity { get => _opacity; set { _opacity = value; opacitySet = true; } }
        public StyleEnum<Overflow> overflow { get; set; }
        public StyleLength paddingBottom { get; set; }
        public StyleLength paddingLeft { get; set; }
        public StyleLength paddingRight { get; set; }
        public StyleLength paddingTop { get; set; }
        public StyleEnum<Position> position { get; set; }
        public StyleLength right { get; set; }
        public StyleRotate rotate { get; set; }
        public StyleScale scale { get; set; }
        public StyleEnum<TextOverflow> textOverflow { get; set; }
        public StyleLength top { get; set; }
        public StyleTransformOrigin transformOrigin { get; set; }
        public StyleList<TimeValue> transitionDelay { get; set; }
        public StyleList<TimeValue> transitionDuration { get; set; }
        public StyleList<StylePropertyName> transitionProperty { get; set; }
        public StyleList<EasingFunction> transitionTimingFunction { get; set; }
        public StyleTranslate translate { get; set; }
        public StyleColor unityBackgroundImageTintColor { get; set; }
        public StyleEnum<ScaleMode> unityBackgroundScaleMode { get; set; }
        public StyleEnum<ScaleMode> backgroundScaleMode { get; set; }
        public StyleFont unityFont { get; set; }
        public StyleEnum<FontStyle> unityFontStyleAndWeight { get; set; }
        private StyleEnum<TextAnchor> _unityTextAlign;
        public StyleEnum<TextAnchor> unityTextAlign { get => _unityTextAlign; set { _unityTextAlign = value; Set.Add(nameof(unityTextAlign)); } }
        public StyleColor unityTextOutlineColor { get; set; }
        public StyleFloat unityTextOutlineWidth { get; set; }
        private StyleEnum<Visibility> _visibility;
        public StyleEnum<Visibility> visibility { get => _visibility; set { _visibility = value; Set.Add(nameof(visibility)); } }
        public StyleEnum<WhiteSpace> whiteSpace { get; set; }
        public StyleLength width { get; set; }
        public StyleLength wordSpacing { get; set; }
    }

    /// <summary>What an element shows: the inline value where one is set, else the default (or the kept layout for sizes and positions).</summary>
    internal sealed class ResolvedStyle : IResolvedStyle
    {
        private readonly VisualElement _owner;
        public ResolvedStyle(VisualElement owner) { _owner = owner; }
        private IStyle S => _owner.style;
        private static bool Has<T>(IStyleValue<T> v) => v.keyword == StyleKeyword.Undefined;
        private static bool HasLen(StyleLength v) => v.keyword == StyleKeyword.Undefined && v.value.unit == LengthUnit.Pixel && !v.value.IsAuto() && !v.value.IsNone();
        public Align alignContent => S.alignContent.value;
        public Align alignItems => S.alignItems.value;
        public Align alignSelf => S.alignSelf.value;
        public Color backgroundColor => S.backgroundColor.value;
        public Background backgroundImage => S.backgroundImage.value;
        public float borderBottomWidth => S.borderBottomWidth.value;
        public float borderLeftWidth => S.borderLeftWidth.value;
        public float borderRightWidth => S.borderRightWidth.value;
        public float borderTopWidth => S.borderTopWidth.value;
        public float bottom => HasLen(S.bottom) ? S.bottom.value.value : 0f;
        public Color color => Own(nameof(color)) && Has(S.color) ? S.color.value : _owner.parent?.resolvedStyle.color ?? Color.black;
        public DisplayStyle display => S.display.value;
        public FlexDirection flexDirection => S.flexDirection.value;
        public float flexGrow => S.flexGrow.value;
        /// <summary>
        /// An explicit flexShrink of 0 equals default(StyleFloat), so this stub reads it back as 1,
        /// unlike Unity, which resolves it to 0.
        /// </summary>
        public float flexShrink => Has(S.flexShrink) && S.flexShrink != default(StyleFloat) ? S.flexShrink.value : 1f;
        public float fontSize => Own(nameof(fontSize)) && HasLen(S.fontSize) ? S.fontSize.value.value : _owner.parent?.resolvedStyle.fontSize ?? 12f;
        /// <summary>
        /// Width, height and position come from the inline pixel value when one is set, with no
        /// layout pass, unlike Unity, where the resolved size and position come from the computed
        /// layout.
        /// </summary>
        public float height => HasLen(S.height) ? S.height.value.value : _owner.layout.height;
        public Justify justifyContent => S.justifyContent.value;
        public float left => HasLen(S.left) ? S.left.value.value : _owner.layout.x;
        public float marginBottom => HasLen(S.marginBottom) ? S.marginBottom.value.value : 0f;
        public float marginLeft => HasLen(S.marginLeft) ? S.marginLeft.value.value : 0f;
        public float marginRight => HasLen(S.marginRight) ? S.marginRight.value.value : 0f;
        public float marginTop => HasLen(S.marginTop) ? S.marginTop.value.value : 0f;
        public float opacity => Has(S.opacity) && _opacitySet() ? S.opacity.value : 1f;
        public float paddingBottom => HasLen(S.paddingBottom) ? S.paddingBottom.value.value : 0f;
        public float paddingLeft => HasLen(S.paddingLeft) ? S.paddingLeft.value.value : 0f;
        public float paddingRight => HasLen(S.paddingRight) ? S.paddingRight.value.value : 0f;
        public float paddingTop => HasLen(S.paddingTop) ? S.paddingTop.value.value : 0f;
        public Position position => S.position.value;
        public float right => HasLen(S.right) ? S.right.value.value : 0f;
        public Rotate rotate => Has(S.rotate) ? S.rotate.value : Rotate.None();
        public Scale scale => Has(S.scale) ? S.scale.value : Scale.None();
        public float top => HasLen(S.top) ? S.top.value.value : _owner.layout.y;
        /// <summary>
        /// A transform origin given in percent is ignored and the centre of the layout is used,
        /// unlike Unity, which resolves the percentage against the element's size.
        /// </summary>
        public Vector3 transformOrigin => Has(S.transformOrigin) && S.transformOrigin.value.x.unit == LengthUnit.Pixel ? new Vector3(S.transformOrigin.value.x.value, S.transformOrigin.value.y.value, S.transformOrigin.value.z) : new Vector3(_owner.layout.width / 2f, _owner.layout.height / 2f, 0f);
        /// <summary>
        /// The translate components are read as their raw numbers whatever their unit, so 50% gives
        /// 50 pixels, unlike Unity, which resolves percentages against the element's size.
        /// </summary>
        public Vector3 translate => Has(S.translate) ? new Vector3(S.translate.value.x.value, S.translate.value.y.value, S.translate.value.z) : Vector3.zero;
        /// <summary>
        /// A tint set to a fully transparent black equals default(StyleColor) and reads back as
        /// white in this stub, unlike Unity, which returns the color that was set.
        /// </summary>
        public Color unityBackgroundImageTintColor => Has(S.unityBackgroundImageTintColor) && S.unityBackgroundImageTintColor != default(StyleColor) ? S.unityBackgroundImageTintColor.value : Color.white;
        public TextAnchor unityTextAlign => Own(nameof(unityTextAlign)) && Has(S.unityTextAlign) ? S.unityTextAlign.value : _owner.parent?.resolvedStyle.unityTextAlign ?? TextAnchor.UpperLeft;
        public Visibility visibility => Own(nameof(visibility)) && Has(S.visibility) ? S.visibility.value : _owner.parent?.resolvedStyle.visibility ?? Visibility.Visible;
        public float width => HasLen(S.width) ? S.width.value.value : _owner.layout.width;
        private bool _opacitySet() => ((InlineStyle)S).opacitySet;
        private bool Own(string property) => ((InlineStyle)S).Set.Contains(property);
    }
}
