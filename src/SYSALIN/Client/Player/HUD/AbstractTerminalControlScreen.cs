/*
 * Control screen attached to a terminal. After the base caches the Canvas, Awake looks up the
 * TerminalModule on the same GameObject, and Start subscribes to that module's toggle and power
 * events, so Start requires the module to have been found. Toggle events track which mediator
 * currently drives the terminal. Power events turn the screen's graphic raycasters on or off, so
 * clicks only register while the terminal is powered, and activation mutes or unmutes the looping
 * FMOD sound. OnDestroy releases the subscriptions and leaves the screen muted and
 * non-interactive.
 */
using SYSALIN.Client.Ship.Modules;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Analytics;
using FMODUnity;
using FMOD.Studio;
using SYSALIN.Network;

namespace SYSALIN.Client.Player.HUD
{
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(UnityEngine.UI.GraphicRaycaster))]
    public abstract class AbstractTerminalControlScreen : AbstractInWorldControlScreen
    {
        public readonly AutoUnsubscribeCollection listeners = new();

        public UnityEngine.UI.GraphicRaycaster[] _graphicRaycasters;

        public FMOD.Studio.EventInstance _insideTerminalLoop;

        public TerminalModule terminalModule;
        public TerminalModule Terminal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => terminalModule;
        }

        public TerminalModuleMediator TerminalMediator;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();

            if (TryGetComponent(out TerminalModule _terminalModule))
            {
                terminalModule = _terminalModule;
            }
            else
            {
                this.LogMessage("AbstractTerminalControlScreen: did not find a terminal module!");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();

            listeners.SubscribeTo<(TerminalModuleMediator, bool)>(ref Terminal.OnTerminalModuleToggled, toggle => OnTerminalModuleToggle(toggle.Item1, toggle.Item2));
            listeners.SubscribeTo<bool>(ref Terminal.OnPowerStateChanged, OnPowerStateChange);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTerminalModuleToggle(TerminalModuleMediator terminalMediator, bool active)
        {
            // Only an active toggle stores its mediator, and any deactivation clears it, whichever
            // mediator sent it.
            TerminalMediator = active ? terminalMediator : default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPowerStateChange(bool isOn)
        {
            // _graphicRaycasters must be assigned. All of them are enabled or disabled together,
            // so an unpowered terminal ignores UI pointer input.
            foreach (var graphicRaycaster in _graphicRaycasters)
            {
                graphicRaycaster.enabled = isOn;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ActivateScreen(bool active)
        {
            base.ActivateScreen(active);

            // Manage looping sound.
            if (active)
            {
                // The loop event's "Mute" parameter is 0 while the player is in the screen and 1
                // otherwise.
                _insideTerminalLoop.setParameterByName("Mute", 0f);
            }
            else
            {
                _insideTerminalLoop.setParameterByName("Mute", 1f);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDestroy()
        {
            // Unsubscribing first means no toggle or power event can reach this object during
            // teardown. The calls after it leave the loop muted and the raycasters off.
            listeners.UnsubscribeAll();
            _insideTerminalLoop.setParameterByName("Mute", 1f);
            OnPowerStateChange(false);
        }

    }
}
