/*
 * A toggle element whose click does not change its own state. A click raises OnTryStateChange with
 * the requested value, and the state changes only when SetState or State is called, which then
 * raises OnStateChanged. The UXML traits attach the tree asset's UIAudioEventRef as a sound if
 * there is one, then call Setup.
 */
using UI.Core.Audio;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class ToggleVE : VisualElement
    {
        public bool isOn;
        public System.Action<ToggleVE> OnStateChanged;
        public System.Action<bool> OnTryStateChange;
        public bool AutoSynced;
        public StateVE checkmark;

        public bool State
        {
            get => isOn;
            set => SetState(value);
        }

        public void Setup()
        {
            RegisterCallback<AttachToPanelEvent>(OnAttach);
            RegisterCallback<ClickEvent>(OnClicked);
            focusable = false;
            // Listeners attached before Setup receive the initial state once.
            OnStateChanged?.Invoke(this);
        }

        public void OnClicked(ClickEvent evt)
        {
            // A listener has to call SetState for the click to take effect.
            OnTryStateChange?.Invoke(!State);
        }

        public void SetState(bool state)
        {
            isOn = state;
            // OnStateChanged fires even when the new state equals the old one.
            OnStateChanged?.Invoke(this);
        }

        public class ToggleVETraits : VisualElement.UxmlTraits
        {
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                if (ve is ToggleVE) {
                    UnityEngine.Profiling.Profiler.BeginSample("Toggle");
                    Optional.Ref<ToggleVE>(ve as ToggleVE).Do(toggle => {
                        // The tree asset's userData is used as the sound only when it is a
                        // UIAudioEventRef; any other value is ignored.
                        var uDate = cc.visualTreeAsset.userData as UIAudioEventRef;
                        if (uDate != null)
                        {
                            UIAudioProvider.AddSoundAction(toggle, uDate);
                        }

                        toggle.Setup();
                    });
                    UnityEngine.Profiling.Profiler.EndSample();
                }
            }
        }
    }
}
