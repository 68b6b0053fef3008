/*
 * One shield pip, whose two levels are stored as the opacity of its fill and bg-fill children,
 * each clamped to 0 to 1. The UXML traits read the shield and maxShield attributes when the
 * element is built from markup. SetLevel and SetMaxLevel keep the raw level in a field alongside
 * the clamped opacity.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UI.Core;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    public class ShieldPipVE : StateVE
    {
        /// <summary>
        /// The getter reads back the background opacity, so it returns the clamped value rather
        /// than what was set.
        /// </summary>
        public float maxShield
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return background.style.opacity.value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Runs before each write so the containers are prepared first.
                SetupContainers();
                background.style.opacity = math.clamp(value, 0f, 1f);
            }
        }

        public float shield
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fill.style.opacity.value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetupContainers();
                fill.style.opacity = math.clamp(value, 0f, 1f);
            }
        }

        /// <summary>
        /// Unclamped copies: SetLevel(1.5) stores 1.5 here while the fill opacity becomes 1.
        /// </summary>
        public float _shield, _maxshield;

        public VisualElement fill;
        public VisualElement background;

        public class ShieldPipTraits : UxmlTraits
        {
            public UxmlFloatAttributeDescription maxShield = new UxmlFloatAttributeDescription();
            public UxmlFloatAttributeDescription shield = new UxmlFloatAttributeDescription();

            /// <summary>
            /// Declares ShieldPipVE as the child type allowed under this element in UXML.
            /// </summary>
            public override IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    yield return new UxmlChildElementDescription(typeof(ShieldPipVE));
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                // The base init applies the standard attributes, such as name and classes, first.
                base.Init(ve, bag, cc);
                var rpve = (ShieldPipVE)ve;
                // Assigned through the property setters, so markup values outside 0 to 1 are
                // clamped as well.
                rpve.maxShield = maxShield.GetValueFromBag(bag, cc);
                rpve.shield = shield.GetValueFromBag(bag, cc);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShieldPipVE()
        {
            // Looks up the descendants named fill and bg-fill under this element.
            fill = this.Q("fill");

            background = this.Q("bg-fill");
        }

        //for void setup
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupContainers()
        {
            DisableShield();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableShield()
        {

        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLevel(float level)
        {
            _shield = level;
            shield = level; //don't scale shield here, it looks bad all things equal
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMaxLevel(float level)
        {
            // ShieldDisplayer.ScaleUI calls this with pip.shield divided by the largest shield
            // max.
            _maxshield = level;
            maxShield = level;
        }
    }
}
