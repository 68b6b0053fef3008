/*
 * Shows one power breaker's on or off state. SetBreakerState renames the breaker element to "on"
 * or "off" and moves the border, background and icon between the active and inactive colour
 * classes. It then awaits a flash of the blink class on the background. Because the method is
 * async void, callers cannot await or observe the flash.
 */
using System;
using Gameplay.Power;
using SYSALIN.Ship.Modules;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    [Serializable]
    public partial class PowerBreakerHUD : IDisposable
    {
        public PowerBreaker breaker;
        public VisualElement breakerVe;
        public VisualElement breakersVisualContainer;
        /// <summary>
        /// These three strings are USS class names used as given. Active and inactive are swapped
        /// on all three parts, and blink is passed to FlashColor.
        /// </summary>
        public string activeColorName;
        public string inactiveColorName;
        public string blinkColorName;
        public VisualElement circuitBreakerBorder;
        public VisualElement circuitBreakerBg;
        public VisualElement circuitBreakerIcon;

        public const string CIRCUIT_BREAKER_BORDER_NAME = "CircuitBreakerBorder";
        public const string CIRCUIT_BREAKER_BG_NAME = "CircuitBreakerBg";
        public const string CIRCUIT_BREAKER_ICON_NAME = "CircuitBreakerIcon";

        /// <summary>
        /// For example, isOn true sets the name "on", adds activeColorName to all three parts,
        /// removes inactiveColorName and flashes with false. Adding before removing means no part
        /// is ever left with neither class.
        /// </summary>
        public async void SetBreakerState(bool isOn)
        {
            breakerVe.name = isOn ? "on" : "off";
            
            if (isOn)
            {
                //Green
                circuitBreakerBorder.AddToClassList(activeColorName);
                circuitBreakerBg.AddToClassList(activeColorName);
                circuitBreakerIcon.AddToClassList(activeColorName);
                
                //Remove Red
                circuitBreakerBorder.RemoveFromClassList(inactiveColorName);
                circuitBreakerBg.RemoveFromClassList(inactiveColorName);
                circuitBreakerIcon.RemoveFromClassList(inactiveColorName);
                
                await circuitBreakerBg.FlashColor(blinkColorName, false);
            }
            else
            {
                //Red
                circuitBreakerBorder.AddToClassList(inactiveColorName);
                circuitBreakerBg.AddToClassList(inactiveColorName);
                circuitBreakerIcon.AddToClassList(inactiveColorName);
                
                //Remove Green
                circuitBreakerBorder.RemoveFromClassList(activeColorName);
                circuitBreakerBg.RemoveFromClassList(activeColorName);
                circuitBreakerIcon.RemoveFromClassList(activeColorName);
                
                await circuitBreakerBg.FlashColor(blinkColorName, true);
            }
        }

        public void Dispose()
        {
        }
    }
}
