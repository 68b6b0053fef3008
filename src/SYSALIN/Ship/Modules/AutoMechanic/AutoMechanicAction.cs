using System;
using UnityEngine;

namespace SYSALIN.Ship.Modules.AutoMechanic
{
    public class AutoMechanicAction : MonoBehaviour
    {
        //Public Properties

        public ChangeResponsiveByte TriSwitch;
        public float BaseIntervalInSeconds;

        //Events

        public Action OnIntervalActivation;
        public Action OnVisualUpdate;
        public Action onActionCompleted;

        //Hidden State Params

        [HideInInspector] public AutoMechanicModule.SwitchMode SwitchMode;
        [HideInInspector] public byte Index;
        [HideInInspector] public float RemainingTime;

        //Non-Public State Params

        public AutoMechanicModule _module;
        public bool _isInit;

        //Unity Voids

        public void Init(AutoMechanicModule module, byte index)
        {
            _module = module;
            Index = index;
            RemainingTime = 0f;


            //Tristate Setup
            TriSwitch.OnChange += OnTriSwitchChanged;
            OnTriSwitchChanged(TriSwitch.Value);

            _isInit = true;
        }

        public void OnDestroy()
        {
            if (!_isInit) return;
            TriSwitch.OnChange -= OnTriSwitchChanged;
        }

        public void OnTriSwitchChanged(byte mode)
        {
            SwitchMode = (AutoMechanicModule.SwitchMode)mode;
            OnVisualUpdate?.Invoke();
        }

        public void FixedUpdate()
        {
            if (!_isInit) return;

#if UNITY_EDITOR
            //This is used to debug the system. You won't/shouldn't have the wrench in this build since you can't go to the VS.
            if (Input.GetKeyDown(KeyCode.F))
            {
                OnIntervalActivation?.Invoke();
            }
#endif
            switch (SwitchMode)
            {
                case AutoMechanicModule.SwitchMode.Run:
                    RemainingTime -= Time.fixedDeltaTime;
                    if (RemainingTime <= 0)
                    {
                        RemainingTime = BaseIntervalInSeconds;
                        OnIntervalActivation?.Invoke();
                    }

                    break;
                case AutoMechanicModule.SwitchMode.Off:
                    RemainingTime = BaseIntervalInSeconds;
                    break;
            }
        }
    }
}
