// Stand-in for the engine's UI (UnityEngine.UIElements): the controls (text, buttons, value fields, sliders, dropdowns, containers); values kept, ChangeEvent sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    /// <summary>A control with a value that sends ChangeEvent when it changes.</summary>
    public interface INotifyValueChanged<T>
    {
        T value { get; set; }
        void SetValueWithoutNotify(T newValue);
    }

    public static class INotifyValueChangedExtensions
    {
        public static bool RegisterValueChangedCallback<T>(this INotifyValueChanged<T> control, EventCallback<ChangeEvent<T>> callback)
        {
            if (control is CallbackEventHandler handler)
            {
                handler.RegisterCallback(callback);
                return true;
            }
            return false;
        }

        public static bool UnregisterValueChangedCallback<T>(this INotifyValueChanged<T> control, EventCallback<ChangeEvent<T>> callback)
        {
            if (control is CallbackEventHandler handler)
            {
                handler.UnregisterCallback(callback);
                return true;
            }
            return false;
        }
    }

    /// <summary>Sends the ChangeEvent of a value control (only while it is in a panel, as the engine does).</summary>
    internal static class ValueChange
    {
        public static void Send<T>(VisualElement ve, T previous, T next)
        {
            if (ve.panel == null) return;
            using (var evt = ChangeEvent<T>.GetPooled(previous, next))
            {
                evt.target = ve;
                ve.SendEvent(evt);
            }
        }
    }

    public interface IBindable
    {
        string bindingPath { get; set; }
    }

    public class BindableElement : VisualElement, IBindable
    {
        public string bindingPath { get; set; }
    }

    public interface ITextElement
    {
        string text { get; set; }
    }

    /// <summary>An element showing text.</summary>
    public class TextElement : BindableElement, ITextElement, INotifyValueChanged<string>
    {
        public static readonly string ussClassName = "unity-text-element";
        private string _text = string.Empty;

        public TextElement() { AddToClassList(ussClassName); }

        public virtual string text
        {
            get => _text;
            set => ((INotifyValueChanged<string>)this).value = value;
        }

        string INotifyValueChanged<string>.value
        {
            get => _text ?? string.Empty;
            set
            {
                if (_text == value) return;
                var old = _text;
                SetValueWithoutNotify(value);
                ValueChange.Send(this, old, _text);
            }
        }

        public virtual void SetValueWithoutNotify(string newValue)
        {
            _text = newValue ?? string.Empty;
            MarkDirtyRepaint();
        }

        public bool enableRichText { get; set; } = true;
        public bool parseEscapeSequences { get; set; }
        public bool displayTooltipWhenElided { get; set; } = true;
        /// <summary>
        /// Nothing ever sets this in this stub, so it is always false, unlike Unity, which sets it
        /// when the text had to be cut short to fit the element.
        /// </summary>
        public bool isElided { get; }
        public bool selectable { get; set; }

        /// <summary>No font engine: the size is the text's length at the font size, a plain estimate.</summary>
        public Vector2 MeasureTextSize(string textToMeasure, float width, MeasureMode widthMode, float height, MeasureMode heightMode)
        {
            float size = resolvedStyle.fontSize;
            return new Vector2((textToMeasure ?? string.Empty).Length * size * 0.5f, size);
        }

        public new class UxmlTraits : BindableElementUxmlTraits
        {
            private readonly UxmlStringAttributeDescription m_Text = new UxmlStringAttributeDescription { name = "text" };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                ((TextElement)ve).text = m_Text.GetValueFromBag(bag, cc);
            }
        }
    }

    public enum MeasureMode { Undefined, Exactly, AtMost }

    public class BindableElementUxmlTraits : VisualElement.UxmlTraits
    {
        private readonly UxmlStringAttributeDescription m_PropertyPath = new UxmlStringAttributeDescription { name = "binding-path" };

        public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
        {
            base.Init(ve, bag, cc);
            if (ve is IBindable b) b.bindingPath = m_PropertyPath.GetValueFromBag(bag, cc);
        }
    }

    public class Label : TextElement
    {
        public new static readonly string ussClassName = "unity-label";
        public Label() : this(string.Empty) { }
        public Label(string text) { AddToClassList(ussClassName); this.text = text; }
    }

    /// <summary>A button: its clickable calls clicked when it is clicked.</summary>
    public class Button : TextElement
    {
        public new static readonly string ussClassName = "unity-button";
        private Clickable _clickable;

        public Button() : this(null) { }

        public Button(Action clickEvent)
        {
            AddToClassList(ussClassName);
            focusable = true;
            clickable = new Clickable(clickEvent);
        }

        public Button(Background iconImage, Action clickEvent = null) : this(clickEvent) { this.iconImage = iconImage; }

        public Background iconImage { get; set; }

        public Clickable clickable
        {
            get => _clickable;
            set
            {
                if (_clickable != null && _clickable.target == this) this.RemoveManipulator(_clickable);
                _clickable = value;
                if (_clickable != null) this.AddManipulator(_clickable);
            }
        }

        public event Action clicked
        {
            add
            {
                if (_clickable == null) clickable = new Clickable(value);
                else _clickable.clicked += value;
            }
            remove
            {
                if (_clickable != null) _clickable.clicked -= value;
            }
        }
    }

    public class RepeatButton : TextElement
    {
        public RepeatButton() { }
        public RepeatButton(Action clickEvent, long delay, long interval) { this.AddManipulator(new Clickable(clickEvent, delay, interval)); }
    }

    /// <summary>An element showing an image; keeps what it is given.</summary>
    public class Image : VisualElement
    {
        public static readonly string ussClassName = "unity-image";
        public Image() { AddToClassList(ussClassName); }
        public Texture image { get; set; }
        public Sprite sprite { get; set; }
        public VectorImage vectorImage { get; set; }
        public Rect sourceRect { get; set; }
        public Rect uv { get; set; } = new Rect(0, 0, 1, 1);
        public ScaleMode scaleMode { get; set; } = ScaleMode.ScaleToFit;
        public Color tintColor { get; set; } = Color.white;
    }

    /// <summary>A control with a label and a value; the label element is in the tree only while it has text.</summary>
    public abstract class BaseField<TValueType> : BindableElement, INotifyValueChanged<TValueType>
    {
        public static readonly string ussClassName = "unity-base-field";
        public static readonly string labelUssClassName = ussClassName + "__label";
        public static readonly string inputUssClassName = ussClassName + "__input";
        protected TValueType m_Value;

        protected BaseField(string label, VisualElement visualInput)
        {
            AddToClassList(ussClassName);
            focusable = true;
            labelElement = new Label { name = "unity-label" };
            labelElement.AddToClassList(labelUssClassName);
            this.visualInput = visualInput ?? new VisualElement();
            this.visualInput.AddToClassList(inputUssClassName);
            hierarchy.Add(this.visualInput);
            this.label = label;
        }

        protected VisualElement visualInput { get; set; }
        public Label labelElement { get; }

        public string label
        {
            get => labelElement.text;
            set
            {
                labelElement.text = value;
                if (!string.IsNullOrEmpty(value))
                {
                    if (labelElement.parent == null) hierarchy.Insert(0, labelElement);
                }
                else if (labelElement.parent == this)
                {
                    hierarchy.Remove(labelElement);
                }
            }
        }

        protected TValueType rawValue { get => m_Value; set => m_Value = value; }

        public virtual TValueType value
        {
            get => m_Value;
            set
            {
                if (EqualityComparer<TValueType>.Default.Equals(m_Value, value)) return;
                var previous = m_Value;
                SetValueWithoutNotify(value);
                ValueChange.Send(this, previous, m_Value);
            }
        }

        public virtual void SetValueWithoutNotify(TValueType newValue)
        {
            m_Value = newValue;
            MarkDirtyRepaint();
        }

        public bool showMixedValue { get; set; }
    }

    /// <summary>A check box.</summary>
    public class Toggle : BaseField<bool>
    {
        public new static readonly string ussClassName = "unity-toggle";
        public static readonly string checkmarkUssClassName = ussClassName + "__checkmark";

        public Toggle() : this(null) { }

        public Toggle(string label) : base(label, null)
        {
            AddToClassList(ussClassName);
            this.RegisterCallback<ClickEvent>(OnClick);
            this.RegisterCallback<NavigationSubmitEvent>(OnSubmit);
        }

        /// <summary>
        /// This is only a stored string in this stub, and no label element appears next to the
        /// checkmark, unlike Unity, where setting text adds and shows such a label. Because
        /// Foldout.text forwards here, a foldout header shows no title text either.
        /// </summary>
        public string text { get; set; }
        public bool toggleOnLabelClick { get; set; } = true;

        public override void SetValueWithoutNotify(bool newValue)
        {
            base.SetValueWithoutNotify(newValue);
            EnableInClassList("unity-toggle--checked", newValue);
        }

        private void OnClick(ClickEvent evt)
        {
            if (enabledInHierarchy) value = !value;
        }

        private void OnSubmit(NavigationSubmitEvent evt)
        {
            if (enabledInHierarchy) value = !value;
        }
    }

    public enum SliderDirection { Horizontal, Vertical }

    /// <summary>A value between a low and a high bound.</summary>
    public abstract class BaseSlider<TValueType> : BaseField<TValueType> where TValueType : IComparable<TValueType>
    {
        private TValueType _low;
        private TValueType _high;

        protected BaseSlider(string label, TValueType start, TValueType end, SliderDirection direction = SliderDirection.Horizontal, float pageSize = 0f)
            : base(label, null)
        {
            this.direction = direction;
            this.pageSize = pageSize;
            _low = start;
            _high = end;
            dragContainer = new VisualElement { name = "unity-drag-container" };
            dragElement = new VisualElement { name = "unity-dragger" };
            visualInput.Add(dragContainer);
            dragContainer.Add(dragElement);
        }

        public VisualElement dragContainer { get; }
        public VisualElement dragElement { get; }
        public VisualElement dragBorderElement => dragElement;
        public SliderDirection direction { get; set; }
        public virtual float pageSize { get; set; }
        public bool showInputField { get; set; }
        public bool inverted { get; set; }
        public bool fill { get; set; }

        public TValueType lowValue
        {
            get => _low;
            set
            {
                _low = value;
                SetValueWithoutNotify(rawValue);
            }
        }

        public TValueType highValue
        {
            get => _high;
            set
            {
                _high = value;
                SetValueWithoutNotify(rawValue);
            }
        }

        public TValueType range => Subtract(_high, _low);

        public override TValueType value
        {
            get => base.value;
            set => base.value = Clamp(value);
        }

        public override void SetValueWithoutNotify(TValueType newValue) => base.SetValueWithoutNotify(Clamp(newValue));

        private TValueType Clamp(TValueType v)
        {
            var min = _low.CompareTo(_high) <= 0 ? _low : _high;
            var max = _low.CompareTo(_high) <= 0 ? _high : _low;
            if (v.CompareTo(min) < 0) return min;
            if (v.CompareTo(max) > 0) return max;
            return v;
        }

        protected abstract TValueType Subtract(TValueType a, TValueType b);
        public abstract void AdjustDragElement(float factor);
    }

    public class Slider : BaseSlider<float>
    {
        public new static readonly string ussClassName = "unity-slider";
        public Slider() : this(null) { }
        public Slider(float start, float end, SliderDirection direction = SliderDirection.Horizontal, float pageSize = 0f) : this(null, start, end, direction, pageSize) { }
        public Slider(string label, float start = 0f, float end = 10f, SliderDirection direction = SliderDirection.Horizontal, float pageSize = 0f)
            : base(label, start, end, direction, pageSize) { AddToClassList(ussClassName); }
        protected override float Subtract(float a, float b) => a - b;
        /// <summary>
        /// The body is empty in this stub, so the dragger never changes size, unlike Unity, where
        /// this method resizes the drag element by the given factor. SliderInt has the same empty
        /// body.
        /// </summary>
        public override void AdjustDragElement(float factor) { }
    }

    public class SliderInt : BaseSlider<int>
    {
        public new static readonly string ussClassName = "unity-slider-int";
        public SliderInt() : this(null) { }
        public SliderInt(int start, int end, SliderDirection direction = SliderDirection.Horizontal, float pageSize = 0f) : this(null, start, end, direction, pageSize) { }
        public SliderInt(string label, int start = 0, int end = 10, SliderDirection direction = SliderDirection.Horizontal, float pageSize = 0f)
            : base(label, start, end, direction, pageSize) { AddToClassList(ussClassName); }
        protected override int Subtract(int a, int b) => a - b;
        public override void AdjustDragElement(float factor) { }
    }

    public class MinMaxSlider : BaseField<Vector2>
    {
        public MinMaxSlider() : this(null) { }
        /// <summary>
        /// This stub never clamps minValue or maxValue to lowLimit and highLimit, unlike Unity's
        /// MinMaxSlider, which keeps the pair within those limits. Here any Vector2 is stored as it
        /// is given, and range is just the distance between the two limits.
        /// </summary>
        public MinMaxSlider(string label, float minValue = 0f, float maxValue = 10f, float minLimit = float.MinValue, float maxLimit = float.MaxValue)
            : base(label, null)
        {
            lowLimit = minLimit;
            highLimit = maxLimit;
            SetValueWithoutNotify(new Vector2(minValue, maxValue));
        }

        public float lowLimit { get; set; }
        public float highLimit { get; set; }
        public float minValue { get => value.x; set => this.value = new Vector2(value, this.value.y); }
        public float maxValue { get => value.y; set => this.value = new Vector2(this.value.x, value); }
        public float range => Math.Abs(highLimit - lowLimit);
    }

    /// <summary>A bar filled from lowValue to highValue, with a title.</summary>
    public abstract class AbstractProgressBar : BindableElement, INotifyValueChanged<float>
    {
        public static readonly string ussClassName = "unity-progress-bar";
        private float _value;
        private readonly Label _title;

        protected AbstractProgressBar()
        {
            AddToClassList(ussClassName);
            var container = new VisualElement { name = "unity-progress-bar__container" };
            progress = new VisualElement { name = "unity-progress-bar__progress" };
            _title = new Label { name = "unity-progress-bar__title" };
            container.Add(progress);
            container.Add(_title);
            hierarchy.Add(container);
        }

        internal VisualElement progress { get; }
        public string title { get => _title.text; set => _title.text = value; }
        public float lowValue { get; set; }
        public float highValue { get; set; } = 100f;

        public virtual float value
        {
            get => _value;
            set
            {
                if (_value.Equals(value)) return;
                var old = _value;
                SetValueWithoutNotify(value);
                ValueChange.Send(this, old, _value);
            }
        }

        public void SetValueWithoutNotify(float newValue)
        {
            _value = newValue;
            float range = highValue - lowValue;
            float pct = range == 0f ? 0f : Math.Max(0f, Math.Min(1f, (newValue - lowValue) / range)) * 100f;
            progress.style.width = Length.Percent(pct);
        }
    }

    public class ProgressBar : AbstractProgressBar { }

    /// <summary>A field whose value is edited as text.</summary>
    public abstract class TextInputBaseField<TValueType> : BaseField<TValueType>
    {
        protected TextInputBaseField(string label, int maxLength, char maskChar) : base(label, null)
        {
            this.maxLength = maxLength;
            this.maskChar = maskChar;
        }

        public int maxLength { get; set; }
        public char maskChar { get; set; }
        public bool isPasswordField { get; set; }
        public bool isReadOnly { get; set; }
        public bool isDelayed { get; set; }
        public bool selectAllOnFocus { get; set; } = true;
        public bool selectAllOnMouseUp { get; set; } = true;
        public bool doubleClickSelectsWord { get; set; } = true;
        public bool tripleClickSelectsLine { get; set; } = true;
        public bool hideMobileInput { get; set; }
        public int cursorIndex { get; set; }
        public int selectIndex { get; set; }
        public string textEdition => text;
        /// <summary>
        /// The setter ignores its argument, so for IntegerField, LongField and FloatField the text
        /// is always the value's ToString. In Unity, text typed into these fields is parsed into
        /// the value. Only TextField overrides this setter, so there setting text really sets the
        /// value.
        /// </summary>
        public virtual string text { get => ValueToString(value); protected set { } }
        public void SelectAll() { selectIndex = 0; cursorIndex = text?.Length ?? 0; }
        public void SelectNone() { selectIndex = cursorIndex; }
        public void SelectRange(int cursorIndex, int selectionIndex) { this.cursorIndex = cursorIndex; selectIndex = selectionIndex; }
        protected virtual string ValueToString(TValueType value) => value?.ToString() ?? string.Empty;
    }

    public class TextField : TextInputBaseField<string>
    {
        public new static readonly string ussClassName = "unity-text-field";
        public TextField() : this(null) { }
        public TextField(int maxLength, bool multiline, bool isPasswordField, char maskChar) : this(null, maxLength, multiline, isPasswordField, maskChar) { }
        public TextField(string label) : this(label, -1, false, false, '*') { }

        public TextField(string label, int maxLength, bool multiline, bool isPasswordField, char maskChar) : base(label, maxLength, maskChar)
        {
            AddToClassList(ussClassName);
            this.multiline = multiline;
            this.isPasswordField = isPasswordField;
            m_Value = string.Empty;
        }

        public bool multiline { get; set; }
        public override string text { get => value; protected set => this.value = value; }

        public override string value
        {
            get => base.value ?? string.Empty;
            set => base.value = Trim(value);
        }

        public override void SetValueWithoutNotify(string newValue) => base.SetValueWithoutNotify(Trim(newValue));

        private string Trim(string v)
        {
            v = v ?? string.Empty;
            return maxLength >= 0 && v.Length > maxLength ? v.Substring(0, maxLength) : v;
        }
    }

    public class IntegerField : TextInputBaseField<int>
    {
        public IntegerField() : this(null) { }
        public IntegerField(string label, int maxLength = -1) : base(label, maxLength, '*') { }
    }

    public class LongField : TextInputBaseField<long>
    {
        public LongField() : this(null) { }
        public LongField(string label, int maxLength = -1) : base(label, maxLength, '*') { }
    }

    public class FloatField : TextInputBaseField<float>
    {
        public FloatField() : this(null) { }
        public FloatField(string label, int maxLength = -1) : base(label, maxLength, '*') { }
    }

    /// <summary>A field that picks one of its choices.</summary>
    public abstract class BasePopupField<TValueType, TValueChoice> : BaseField<TValueType>
    {
        protected List<TValueChoice> m_Choices = new List<TValueChoice>();

        protected BasePopupField(string label) : base(label, null) { }

        public virtual List<TValueChoice> choices
        {
            get => m_Choices;
            set => m_Choices = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string text => value?.ToString() ?? string.Empty;
    }

    public class PopupField<T> : BasePopupField<T, T>
    {
        public PopupField() : this(null) { }
        public PopupField(string label = null) : base(label) { }
        public PopupField(List<T> choices, T defaultValue, Func<T, string> formatSelectedValueCallback = null, Func<T, string> formatListItemCallback = null)
            : this(null, choices, defaultValue, formatSelectedValueCallback, formatListItemCallback) { }
        public PopupField(string label, List<T> choices, T defaultValue, Func<T, string> formatSelectedValueCallback = null, Func<T, string> formatListItemCallback = null)
            : base(label)
        {
            this.choices = choices;
            SetValueWithoutNotify(defaultValue);
            this.formatSelectedValueCallback = formatSelectedValueCallback;
            this.formatListItemCallback = formatListItemCallback;
        }

        public PopupField(List<T> choices, int defaultIndex, Func<T, string> formatSelectedValueCallback = null, Func<T, string> formatListItemCallback = null)
            : this(null, choices, defaultIndex, formatSelectedValueCallback, formatListItemCallback) { }
        public PopupField(string label, List<T> choices, int defaultIndex, Func<T, string> formatSelectedValueCallback = null, Func<T, string> formatListItemCallback = null)
            : base(label)
        {
            this.choices = choices;
            index = defaultIndex;
            this.formatSelectedValueCallback = formatSelectedValueCallback;
            this.formatListItemCallback = formatListItemCallback;
        }

        /// <summary>
        /// Both format callbacks are only stored in this stub. BasePopupField.text still returns
        /// the value's plain ToString, unlike Unity, where the shown text comes from
        /// formatSelectedValueCallback when one is given.
        /// </summary>
        public Func<T, string> formatSelectedValueCallback { get; set; }
        public Func<T, string> formatListItemCallback { get; set; }

        public int index
        {
            get => m_Choices.IndexOf(value);
            set
            {
                if (value >= 0 && value < m_Choices.Count) this.value = m_Choices[value];
                else this.value = default;
            }
        }
    }

    public class DropdownField : PopupField<string>
    {
        public DropdownField() : this(null) { }
        public DropdownField(string label) : base(label) { }
        public DropdownField(List<string> choices, string defaultValue, Func<string, string> formatSelectedValueCallback = null, Func<string, string> formatListItemCallback = null)
            : this(null, choices, defaultValue, formatSelectedValueCallback, formatListItemCallback) { }
        public DropdownField(string label, List<string> choices, string defaultValue, Func<string, string> formatSelectedValueCallback = null, Func<string, string> formatListItemCallback = null)
            : base(label, choices, defaultValue, formatSelectedValueCallback, formatListItemCallback) { }
        public DropdownField(List<string> choices, int defaultIndex, Func<string, string> formatSelectedValueCallback = null, Func<string, string> formatListItemCallback = null)
            : this(null, choices, defaultIndex, formatSelectedValueCallback, formatListItemCallback) { }
        public DropdownField(string label, List<string> choices, int defaultIndex, Func<string, string> formatSelectedValueCallback = null, Func<string, string> formatListItemCallback = null)
            : base(label, choices, defaultIndex, formatSelectedValueCallback, formatListItemCallback) { }
    }

    public class EnumField : BaseField<Enum>
    {
        public EnumField() : this((string)null) { }
        public EnumField(Enum defaultValue) : this(null, defaultValue) { }
        public EnumField(string label, Enum defaultValue = null) : base(label, null) { if (defaultValue != null) Init(defaultValue); }
        public string text => value?.ToString() ?? string.Empty;
        public void Init(Enum defaultValue) => SetValueWithoutNotify(defaultValue);
        /// <summary>
        /// The includeObsoleteValues argument is ignored in this stub, so this overload behaves
        /// exactly like Init(defaultValue). In Unity, this flag decides whether enum members marked
        /// obsolete are listed among the choices.
        /// </summary>
        public void Init(Enum defaultValue, bool includeObsoleteValues) => SetValueWithoutNotify(defaultValue);
    }

    /// <summary>A toggle that is one of a group: checking it unchecks its siblings in the same RadioButtonGroup.</summary>
    public class RadioButton : BaseField<bool>
    {
        public new static readonly string ussClassName = "unity-radio-button";

        public RadioButton() : this(null) { }

        public RadioButton(string label) : base(label, null)
        {
            AddToClassList(ussClassName);
            this.RegisterCallback<ClickEvent>(_ => { if (enabledInHierarchy) value = true; });
        }

        public string text { get; set; }

        public override bool value
        {
            get => base.value;
            set
            {
                base.value = value;
                if (value) GetFirstAncestorOfType<RadioButtonGroup>()?.OnButtonChecked(this);
            }
        }

        public override void SetValueWithoutNotify(bool newValue)
        {
            base.SetValueWithoutNotify(newValue);
            EnableInClassList("unity-radio-button--checked", newValue);
        }
    }

    /// <summary>A group of radio buttons, one per choice; its value is the checked index.</summary>
    public class RadioButtonGroup : BaseField<int>
    {
        public new static readonly string ussClassName = "unity-radio-button-group";
        private List<string> _choices = new List<string>();

        public RadioButtonGroup() : this(null) { }

        public RadioButtonGroup(string label, List<string> radioButtonChoices = null) : base(label, null)
        {
            AddToClassList(ussClassName);
            m_Value = -1;
            if (radioButtonChoices != null) choices = radioButtonChoices;
        }

        public override VisualElement contentContainer => visualInput;

        public IEnumerable<string> choices
        {
            get => _choices;
            set
            {
                foreach (var b in Buttons().Where(b => b.userData is RadioButtonGroup).ToList()) b.RemoveFromHierarchy();
                _choices = value?.ToList() ?? new List<string>();
                foreach (var c in _choices) visualInput.Add(new RadioButton(c) { userData = this });
                SetValueWithoutNotify(m_Value);
            }
        }

        private List<RadioButton> Buttons() => this.Query<RadioButton>().ToList();

        internal void OnButtonChecked(RadioButton checkedButton)
        {
            value = Buttons().IndexOf(checkedButton);
        }

        public override void SetValueWithoutNotify(int newValue)
        {
            base.SetValueWithoutNotify(newValue);
            var buttons = Buttons();
            for (int i = 0; i < buttons.Count; i++) buttons[i].SetValueWithoutNotify(i == newValue);
        }
    }

    /// <summary>A header toggle that shows or hides its content.</summary>
    public class Foldout : BindableElement, INotifyValueChanged<bool>
    {
        public static readonly string ussClassName = "unity-foldout";
        private readonly VisualElement _content;
        private bool _value = true;

        public Foldout()
        {
            AddToClassList(ussClassName);
            toggle = new Toggle { name = "unity-foldout__toggle" };
            toggle.SetValueWithoutNotify(true);
            toggle.RegisterValueChangedCallback(e => value = e.newValue);
            hierarchy.Add(toggle);
            _content = new VisualElement { name = "unity-content" };
            hierarchy.Add(_content);
        }

        public Toggle toggle { get; }
        public override VisualElement contentContainer => _content;
        public string text { get => toggle.text; set => toggle.text = value; }

        public bool value
        {
            get => _value;
            set
            {
                if (_value == value) return;
                var old = _value;
                SetValueWithoutNotify(value);
                ValueChange.Send(this, old, _value);
            }
        }

        public void SetValueWithoutNotify(bool newValue)
        {
            _value = newValue;
            toggle.SetValueWithoutNotify(newValue);
            _content.style.display = newValue ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }

    public class Box : VisualElement
    {
        public static readonly string ussClassName = "unity-box";
        public Box() { AddToClassList(ussClassName); }
    }

    public class GroupBox : BindableElement
    {
        public static readonly string ussClassName = "unity-group-box";
        public GroupBox() : this(null) { }
        public GroupBox(string text) { AddToClassList(ussClassName); this.text = text; }
        /// <summary>
        /// In this stub the text is only stored and no title label is created, unlike Unity's
        /// GroupBox, which shows this text as a label in the box.
        /// </summary>
        public string text { get; set; }
    }

    public class PopupWindow : TextElement
    {
        private readonly VisualElement _content;
        public PopupWindow()
        {
            _content = new VisualElement { name = "unity-content" };
            hierarchy.Add(_content);
        }
        public override VisualElement contentContainer => _content;
    }

    /// <summary>An element drawn by IMGUI code: the handler is kept, nothing draws.</summary>
    public class IMGUIContainer : VisualElement
    {
        public IMGUIContainer() { }
        public IMGUIContainer(Action onGUIHandler) { this.onGUIHandler = onGUIHandler; }
        public Action onGUIHandler { get; set; }
        public bool cullingEnabled { get; set; }
        public ContextType contextType { get; set; }
    }

    /// <summary>The root of a cloned VisualTreeAsset.</summary>
    public class TemplateContainer : BindableElement
    {
        private VisualElement _content;

        public TemplateContainer() : this(null) { }
        public TemplateContainer(string templateId) { this.templateId = templateId; }

        public string templateId { get; }
        public VisualTreeAsset templateSource { get; internal set; }
        public override VisualElement contentContainer => _content ?? this;
        internal void SetContentContainer(VisualElement content) { _content = content; }
    }
}
