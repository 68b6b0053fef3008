/*
 * Displays a pooled, floating damage number in UI Toolkit. Setup builds the icon and label
 * children, Initialize takes the motion and distance-scaling settings and the pool, and
 * SetInitialWorldSpacePosition projects a world hit point to a panel translate. SetDamage,
 * SetImpactSize, Customize and PlayDamageAnimation then set the text, size, style classes and
 * drift targets. When the outro transition ends in the out state, the element enters its movement
 * state, switches back to IN and is released to the pool. MovementAnimation eases the translate
 * toward the drift targets each time it is called, and detaching clears the text and the distance
 * listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UIElements;

namespace BufferedEvents.Impacts
{
	public partial class PoolableDamageVE : StateVE
	{
		public Label _label;
		public VisualElement _icon;
		public StateVE _state;
		public VisualElementPool _pool;

		/// <summary>
		/// Raw damage from SetDamage, scaled in place by SetImpactSize; the label shows the scaled
		/// value only after PlayDamageAnimation rewrites the text.
		/// </summary>
		public float _damageAmount;

		public const string ANIMATION_VALUES_NAME = "impact-damage__animationValues";
		public const string ANIMATION_HANDLER_NAME = "impact-damage__transitions";

		public float _horizontalAnimationFinalLocation = 0;
		public float _verticalAnimationFinalLocation = 0;
		public AnimationCurve _numbersEasingFunction;
		public StyleTranslate _originalTranslate;
		/// <summary>
		/// Receives the scale computed by ScaleByDistance. It starts as a no-op so Invoke never
		/// meets a null delegate, and OnDetached resets it so listeners added before detaching stop
		/// receiving scales.
		/// </summary>
		public event Action<float> OnDistanceChanged = (f) => { };

		public float _beginMovementTimestamp;
		public bool _insideScreenHorizontally;
		public bool _insideScreenVertically;

		public bool Initialized = false;
		
		public float MaxVerticalAnimationMovement = 300;
		public float MaxHorizontalAnimationMovement = 60;
		public float MinVerticalAnimationMovement = 0;
		
		public bool AnimateHorizontally = false;

		public Vector3 DamageWorldSpacePosition;
		public float MinDistanceScale = 0.1f;
		public Vector2 MinMaxDistance = new Vector2(5, 80);
		public void Setup()
		{
			this._icon = new VisualElement();
			this._icon.AddToClassList("impact-damage__icon");
			this._icon.VisualElementStyle().display = DisplayStyle.None;
			Add(_icon);
			
			this._label = new Label();
			this._label.AddToClassList("impact-damage__text");
			Add(_label);
			
			this._state = this;
			
			RegisterCallback<TransitionEndEvent>(StateTransitionEnd);
		}

		/// <summary>
		/// Maps a distance linearly between MinMaxDistance.x and .y to a scale running from 1 down
		/// to MinDistanceScale, and passes it to OnDistanceChanged. With (5, 80) and 0.1, a
		/// distance of 42.5 gives (42.5 - 5) / 75 = 0.5, so the scale is 0.1 + 0.9 * 0.5 = 0.55. A
		/// distance of 5 or less gives 1, and 80 or more gives 0.1.
		/// </summary>
		public void ScaleByDistance(float distance)
		{
			var range = MinMaxDistance.y - MinMaxDistance.x;
			var clamped = Mathf.Clamp01((distance-MinMaxDistance.x) / range);

			var scale = Mathf.Clamp01(clamped);
			
			var newScale = MinDistanceScale + ((1 - MinDistanceScale) * (1-scale));
			
			OnDistanceChanged.Invoke(newScale);
		}

		public void Initialize(VisualElementPool pool, float maxVertical, float maxHorizontal,
			float minVertical, float minDistanceScale, Vector2 minMaxDistance)
		{
			MaxVerticalAnimationMovement = maxVertical;
			MaxHorizontalAnimationMovement = maxHorizontal;
			MinVerticalAnimationMovement = minVertical;
			MinDistanceScale = minDistanceScale;
			MinMaxDistance = minMaxDistance;

			if(_originalTranslate == default)
				_originalTranslate = this.VisualElementStyle().translate;
			
			_pool = pool;
			AnimateHorizontally = true;
			
			RegisterCallback<DetachFromPanelEvent>(this.OnDetached);
			
			_damageAmount = 0;
			
			Initialized = true;
		}
		
		public void OnDetached(DetachFromPanelEvent evt)
		{
			_label.text = "";
			UnRegisterInitializers();
			
			OnDistanceChanged = (f) => {};
		}

		public void SetInitialWorldSpacePosition(Vector3 worldPosition, Vector2 layoutSize)
		{
			DamageWorldSpacePosition = worldPosition;
			UpdateScreenPosition(layoutSize);
		}
		
		
		public void StateTransitionEnd(TransitionEndEvent evt)
		{
			if (evt.stylePropertyNames.Contains(this.IntroPropertyName()))
				return;

			if (evt.stylePropertyNames.Contains(this.OutroPropertyName()))
			{
				if (this.IsOut())
				{
					BeginMovementAnimation();
					
					if(this is StateVE SEVE) 
						SEVE.SwitchState("IN");
					
					if(_pool != null)
						_pool.Release(this);
				}
			}
		}
		
		public void BeginMovementAnimation()
		{
			RegisterCallback<TransitionEndEvent>(this.OnMovementTransitionEnd);
			this.AddManipulator(new PropertyStateManipulator<VisualElement>(ElementState.Animating));
			this.TransitionStateAtNextFrame(ElementState.Normal);
			
			SwitchState("INTRO_MOVEMENT");
			
			_originalTranslate = this.VisualElementStyle().translate;

			_beginMovementTimestamp = Time.time;
			
			// These flags compare the absolute coordinates of the stored hit position against the
			// screen size. PlayDamageAnimation reads the values set here and uses a zero drift on
			// any axis whose flag is false.
			_insideScreenHorizontally = Math.Abs(DamageWorldSpacePosition.x) < Screen.width;
			_insideScreenVertically = Math.Abs(DamageWorldSpacePosition.y) < Screen.height;
		}

		private void OnMovementTransitionEnd(TransitionEndEvent evt)
		{
			EndMovementAnimation();
		}

		public void EndMovementAnimation()
		{
			UnregisterCallback<TransitionEndEvent>(this.OnMovementTransitionEnd);
			
			this.RemoveManipulator<PropertyStateManipulator<VisualElement>>();

			this.VisualElementStyle().translate = _originalTranslate;
		}

		/// <summary>
		/// Eases both axes from 0 toward the drift targets, using the time elapsed since
		/// BeginMovementAnimation. The vertical curve is sampled at 1.5x that time, so at 1 s
		/// elapsed it reads the curve at 1.5 s and runs ahead of the horizontal motion.
		/// PlayDamageAnimation must run first, because it sets _numbersEasingFunction.
		/// </summary>
		public void MovementAnimation()
		{
			var time = Time.time - _beginMovementTimestamp;

			var horizontalCurveVal = _numbersEasingFunction.Evaluate(time);
			var verticalCurveVal = _numbersEasingFunction.Evaluate(time*1.5f);

			var translate = this.VisualElementStyle().translate.value;
			if (AnimateHorizontally)
			{
				translate.x = new Length(_horizontalAnimationFinalLocation * horizontalCurveVal, LengthUnit.Pixel);
			}
			
			translate.y = new Length(_verticalAnimationFinalLocation * verticalCurveVal, LengthUnit.Pixel);

			this.VisualElementStyle().translate = translate;
		}
		
		/// <summary>
		/// Chooses the drift targets: the horizontal drift pushes away from the side that x lies
		/// on, and the vertical drift grows with the distance from the origin. Example with
		/// MaxHorizontal 60, MaxVertical 300, MinVertical 0, a 1920x1080 screen, position (960,
		/// 540) and random 3: x &gt; 0 gives -60 + 3 = -57. Then normalized = (0.5 + 0.5) / 2 =
		/// 0.5, so the vertical drift is 150 + 3 = 153.
		/// </summary>
		public void PlayDamageAnimation(AnimationCurve movementEasingFunction)
		{
			_label.text = _damageAmount.ToString();
			
			var random = UnityEngine.Random.Range(-5, 5);
			_horizontalAnimationFinalLocation = _insideScreenHorizontally
				? (DamageWorldSpacePosition.x > 0 ? -1 : 1) * MaxHorizontalAnimationMovement + random
				: 0;

			//This gets wierd near the corners, but the damage intro animation should usually hide it.
			var normalizedX = Mathf.InverseLerp(0, Screen.width, Mathf.Abs(DamageWorldSpacePosition.x));
			var normalizedY = Mathf.InverseLerp(0, Screen.height, Mathf.Abs(DamageWorldSpacePosition.y));
			var normalized = (normalizedX + normalizedY) / 2f;

			_verticalAnimationFinalLocation = _insideScreenVertically
				? Mathf.Lerp(MinVerticalAnimationMovement, MaxVerticalAnimationMovement, normalized) + random
				: 0;
			
			// Math.Min caps only the positive side, at twice the maximum; negative targets pass
			// through unchanged.
			_verticalAnimationFinalLocation = Math.Min(_verticalAnimationFinalLocation, MaxVerticalAnimationMovement * 2);
			_horizontalAnimationFinalLocation = Math.Min(_horizontalAnimationFinalLocation, MaxHorizontalAnimationMovement * 2);

			// The jitter is already part of the signed term, so adding its absolute value cancels
			// a negative jitter and doubles a positive one. Random -3 nets 0, and random 3 nets
			// +6, taking -57 to -54.
			_horizontalAnimationFinalLocation += (random < 0 ? Mathf.Abs(random) : random);

			_numbersEasingFunction = movementEasingFunction;
		}

		public void Customize(string classType, string category)
		{
			if (classType == "")
			{
				_icon.VisualElementStyle().display = DisplayStyle.None;
				_icon.RemoveFromClassList(_icon.GetClasses().SafeElementAt(1));
				
			} else
			{
				_icon.VisualElementStyle().display = DisplayStyle.Flex;
				
				_icon.AddToClassList($"impact-damage__icon-{classType.ToLower()}");
			}
			
			_label.ClearClassList();
			_label.AddToClassList("impact-damage__text");
			_label.AddToClassList($"impact-damage__text-{category.ToLower()}");
		}
		
		public void SetDamage(float damage)
		{
			_damageAmount = damage;
			_label.text = damage.ToString();
		}
		
		/// <summary>
		/// Sets the font size and scales _damageAmount: Small is 20 px and x0.55, Medium 30 and
		/// x0.75, Large 45 and unchanged, XL 60 and x3. A damage of 100 on Small becomes 55.
		/// Calling this twice compounds the factor, and values outside these four change nothing.
		/// </summary>
		public void SetImpactSize(ImpactSize impactSize)
		{
			switch (impactSize)
			{
			case ImpactSize.Small:
				_label.VisualElementStyle().fontSize = 20;
				_damageAmount *= 0.55f;
				break;
			
			case ImpactSize.Medium:
				_label.VisualElementStyle().fontSize = 30;
				_damageAmount *= 0.75f;
				break;
			
			case ImpactSize.Large:
				_label.VisualElementStyle().fontSize = 45;
				break;
			
			case ImpactSize.XL:
				_label.VisualElementStyle().fontSize = 60;
				_damageAmount *= 3f;
				break;
			}
		}

		/// <summary>
		/// Projects the hit point through the main camera and flips y to top-down. It then rescales
		/// from screen pixels to the layout size, centers the result on the layout, and flips y
		/// back so that up is positive. With a 1920x1080 screen and layout, screen point (1920,
		/// 1080) becomes (1920, 0) and then (960, 540). Y is clamped to half the layout height and
		/// x to the full layout width.
		/// </summary>
		public void UpdateScreenPosition(Vector2 layoutSize)
		{
			float screenW = Screen.width;
			float screenH = Screen.height;

			var normalPos = Camera.main.WorldToScreenPoint(DamageWorldSpacePosition);
			var screenPos = new Vector3(normalPos.x, screenH - normalPos.y, normalPos.z);

			screenPos.x *= layoutSize.x / screenW;
			screenPos.y *= layoutSize.y / screenH;

			screenPos.x = screenPos.x - (layoutSize.x / 2);
			screenPos.y = (screenPos.y - (layoutSize.y / 2)) * (-1);
			
			screenPos.y = Mathf.Clamp(screenPos.y, - layoutSize.y/2, layoutSize.y/2);
			screenPos.x = Mathf.Clamp(screenPos.x, - layoutSize.x, layoutSize.x);

			this.VisualElementStyle().translate = new Translate(screenPos.x, screenPos.y);
		}

		public class PoolableDamageUxmlTraits : VisualElement.UxmlTraits
		{
			public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
			{
				base.Init(ve, bag, cc);
			}
		}
	}
}
