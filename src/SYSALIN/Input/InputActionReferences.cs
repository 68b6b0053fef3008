/*
 * ScriptableObject asset, made from the Create Asset menu, that gathers one InputActionReference
 * per game control in a single place. Header attributes only group the fields in the inspector
 * into gameplay, turret, ship, EVA, miscellaneous, cryptics, controller and UI sections and change
 * nothing at runtime. Each field points at an action in an input actions asset; a slot left
 * unassigned in the inspector stays null.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Input/InputActionReferences")]
    public partial class InputActionReferences : ScriptableObject
    {
        [Header("Gameplay")]
        public InputActionReference CameraViewHorizontal; //Also UIScroll
        public InputActionReference CameraViewVertical; //Also UIScroll
        /// <summary>
        /// Per the notes, these movement axes also serve UI navigation and turret movement.
        /// </summary>
        public InputActionReference Horizontal; //Also UIVertical / Turret Movement
        public InputActionReference Vertical; //Also UIHorizontal / Turret Movement
        public InputActionReference Jump_Ascend;
        public InputActionReference Crouch_Descend;
        public InputActionReference ChangeSpeed;

        public InputActionReference Fire1;
        public InputActionReference Fire2;
        public InputActionReference Action;
        public InputActionReference HoldAction;
        public InputActionReference ChangeView;
        public InputActionReference UseClassAbility;

        [Header("Turret")]
        public InputActionReference Fire; //also UIAction
        public InputActionReference AlternateFire;
        public InputActionReference Reload;

        [Header("Ship")]
        public InputActionReference ActivateJump;
        public InputActionReference CruiseModeToggleActionReference;
        /// <summary>
        /// Ship vertical thrust, a separate reference from Jump_Ascend, Crouch_Descend and the EVA
        /// ascend and descend actions, so each context binds on its own.
        /// </summary>
        public InputActionReference Ascend;
        public InputActionReference Descend;
        public InputActionReference StrafeLeft;
        public InputActionReference StrafeRight;
        public InputActionReference RotateLeft;
        public InputActionReference RotateRight;
        public InputActionReference Forward;
        public InputActionReference Back;
        public InputActionReference ActivateThrusterBooster;
        public InputActionReference ImprovedScan;
        public InputActionReference FireSelectedLauncher;
        public InputActionReference SelectNextLauncherDownwards;
        public InputActionReference SelectNextLauncherUpwards;

        [Header("EVA")]
        public InputActionReference EVAAscend;
        public InputActionReference EVADescend;
        public InputActionReference EVADash;

        [Header("Miscellaneous")]
        public InputActionReference PushToTalk;
        public InputActionReference TextChat;
        public InputActionReference ToggleMenu;
        public InputActionReference ToggleUI;
        /// <summary>
        /// Backup steering for cryptics, also used for UI per the notes; distinct from the Cryptics
        /// section's Up, Down, Left and Right.
        /// </summary>
        public InputActionReference HorizontalCrypticBackup; //Also UIHorizontal
        public InputActionReference VerticalCrypticBackup; //Also UIVertical
        public InputActionReference SkipAnimation;
        public InputActionReference ShowExtendedInfo;

        [Header("Cryptics")]
        /// <summary>
        /// Console (cryptic) controls: primary directions, rotation and leaving the console.
        /// </summary>
        public InputActionReference Up;
        public InputActionReference Down;
        public InputActionReference Left;
        public InputActionReference Right;
        public InputActionReference RotateUp;
        public InputActionReference RotateDown;
        public InputActionReference Out;

        [Header("Controller")]
        public InputActionReference LeftStick;
        public InputActionReference RightStick;
        public InputActionReference ControllerCancel;
        public InputActionReference ControllerCrypticsUp;
        public InputActionReference ControllerCrypticsDown;
        public InputActionReference ControllerCrypticsLeft;
        public InputActionReference ControllerCrypticsRight;
        public InputActionReference ControllerLeaveChair;
        public InputActionReference ControllerMenuEnter;
        public InputActionReference ControllerMenuAlternative;
        public InputActionReference ControllerSubmitTextChat;

        [Header("UI")]
        public InputActionReference Click;
        public InputActionReference ScrollWheel;
        public InputActionReference SliderScroll;
        public InputActionReference Cancel;
        public InputActionReference Submit;
        public InputActionReference NavigatorToggle;
        public InputActionReference NavigatorNext;
        public InputActionReference NavigatorPrev;
        public InputActionReference NavigatorMove;
        public InputActionReference NavigatorStick;
        public InputActionReference NavigatorRelease;
    }
}
