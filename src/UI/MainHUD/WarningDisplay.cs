/*
 * Shows short warning messages in the HUD's WarningVE and hides them again after a delay. Start
 * finds the element when none is assigned, subscribes to the static WarningArgs.OnWarningMessage
 * event, which OnDestroy removes, and builds a sound lookup per message type. Warnings come either
 * from a data row loaded by guid and shown through a ContextInfo, or as raw text through the
 * event. In both paths a duration of zero leaves the warning up, and any other value schedules
 * Hide on a coroutine run by the player ship.
 */
using UnityEngine;
using SYSALIN.Client.UI.Ingame;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using SYSALIN.Game.Scenarios;
using Client.Player.Interactions;
using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Actions;
using static SYSALIN.Game.Scenarios.Actions.ShowHeader;

namespace UI.MainHUD
{
    public partial class WarningDisplay : HUDElement
    {
        [SerializeField]
        public WarningVE warning;

        [SerializeField]
        public int messageDuration = 4;
        [SerializeField]
        public int blinkCount = 0;
        [SerializeField]
        public float blinkOnRatio = .9f;

        [System.Serializable]
        public struct MessageTypeToSound
        {
            public EMessageType messageType;

            [FMODUnity.EventRef]
            public string sound;
        }

        [SerializeField]
        public List<MessageTypeToSound> messageTypeToSounds;
        /// <summary>
        /// Built in Start; stays null when no list is serialized.
        /// </summary>
        public Dictionary<EMessageType, string> messageTypeSoundMap;

        public void Start()
        {
            warning ??= UnityEngine.UIElements.UQueryExtensions.Q<WarningVE>(ui.rootVisualElement);
            WarningArgs.OnWarningMessage += OnWarningMessage;

            // Setup a look up dictionary for sounds
            if (messageTypeToSounds == null) return;
            messageTypeSoundMap = new Dictionary<EMessageType, string>();
            foreach (var messageTypeToSound in messageTypeToSounds)
            {
                // Dictionary.Add throws on a repeated key, so each message type may appear only
                // once in the list.
                messageTypeSoundMap.Add(messageTypeToSound.messageType, messageTypeToSound.sound);
            }
        }

        public void OnDestroy()
        {
            WarningArgs.OnWarningMessage -= OnWarningMessage;
        }

        public void ShowWarning(string guidString, EMessageType messageType)
        {
            DataGuid guid = new DataGuid(guidString);
            SUB_CID_Row entry = ServiceLocator.DataDrivenService.Load<SUB_CID_Row>(guid);

            // Uses the component's default duration and blink count.
            ShowWarning(new ContextInfo(entry), messageType, messageDuration, blinkCount);
        }

        public void ShowWarning(ContextInfo info, EMessageType messageType, int duration, int blinkCount)
        {
            warning.Show(info, blinkCount);

            if (duration == 0)
                return;

            // Remove warnings after fixed duration
            PlayerControlledShip playerControlledShip = PlayerControlledShip.Instance;
            // The coroutine runs on the player ship, so it needs that singleton to exist; the
            // duration passed here is in seconds.
            playerControlledShip.StartCoroutine(CoroutineHelper.DoAfter(duration, delegate
            {
                warning.Hide();
            }));
        }

        public void OnWarningMessage(string body, UnityEngine.Sprite sprite, int overridenDurationMs)
        {
            // The text is written straight to the label, and Show receives no context.
            warning.textLabel.text = body;

            warning.Show(null, blinkCount);

            // -1 selects the default messageDuration, given in seconds, as milliseconds: 4 gives
            // 4000, which is divided back by 1000 for a 4 s delay.
            int duration = overridenDurationMs == -1 ? messageDuration * 1000 : overridenDurationMs;
            if (duration == 0)
                return;

            // Remove warnings after fixed duration
            PlayerControlledShip playerControlledShip = PlayerControlledShip.Instance;
            playerControlledShip.StartCoroutine(CoroutineHelper.DoAfter(duration / 1000f, delegate
            {
                warning.Hide();
            }));
        }
    }
}
