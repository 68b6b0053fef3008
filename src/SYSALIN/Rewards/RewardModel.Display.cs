using System;
using System.Collections.Generic;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace SYSALIN.Rewards
{
    /// <summary>
    /// The event that hands rewards to the HUD as they are granted.
    /// </summary>
    public static class RewardModelBase
    {
        /// <summary>
        /// Raised with the rewards granted and the context to show them with.
        /// </summary>
        public static readonly UnityEvent<List<RewardModel>, ContextInfo> OnRewardGrant = new UnityEvent<List<RewardModel>, ContextInfo>();
    }

    /// <summary>
    /// A reward as the HUD shows it: its name, description, icon and rarity put on the pop-up's
    /// elements, and the grant the pop-up triggers.
    /// </summary>
    public partial class RewardModel
    {
        private RewardText _rewardName;
        private RewardText _rewardDescription;

        /// <summary>
        /// The reward's shown name (its data model's name).
        /// </summary>
        public RewardText RewardName => _rewardName ??= new RewardText(() => DataModel != null ? DataModel.name : string.Empty);

        /// <summary>
        /// The reward's description; empty until Text is set.
        /// </summary>
        public RewardText RewardDescription => _rewardDescription ??= new RewardText(null);

        /// <summary>
        /// The reward's icon (its RewardSprite).
        /// </summary>
        public RewardIcon RewardImage => new RewardIcon(RewardSprite);

        /// <summary>
        /// The rarity of what the reward gives; None when it gives no entity.
        /// </summary>
        public RewardRarityText RewardRarity => new RewardRarityText(Value != null ? Value.Rarity : SYSALIN.Ship.Object.RarityType.None);

        /// <summary>
        /// The icon element the reward was last shown on.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public VisualElement LoadedIcon;

        /// <summary>
        /// The pop-up container the reward is shown in.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public VisualElement associatedVe;

        /// <summary>
        /// Set when the reward should be granted as soon as it is shown.
        /// </summary>
        public bool attemptToGrantImmediately;

        /// <summary>
        /// The message to show when the reward's action completes; null for none.
        /// </summary>
        public RewardMessage rewardMessage;

        /// <summary>
        /// Gives the reward's quantity to the local player; false when there is no local player yet.
        /// </summary>
        public bool AttemptGrant()
        {
            var localPlayer = SYSALIN.Game.Player.NetworkedPlayer.LocalPlayerInstance;
            if (localPlayer == null)
            {
                return false;
            }

            localPlayer.UpdateRewards(Guid, Quantity);
            return true;
        }
    }

    /// <summary>
    /// A text of a reward shown on a label: Set puts it on the label, UpdateLocalizedString
    /// refreshes the label from the text's source.
    /// </summary>
    public class RewardText
    {
        private readonly Func<string> _source;
        private Label _label;

        /// <summary>
        /// The text when the reward gives no source for it.
        /// </summary>
        public string Text = string.Empty;

        public RewardText(Func<string> source)
        {
            _source = source;
        }

        public override string ToString() => _source != null ? _source() ?? string.Empty : Text;

        public void Set(Label label)
        {
            _label = label;
            UpdateLocalizedString();
        }

        public void UpdateLocalizedString()
        {
            if (_label != null)
            {
                _label.text = ToString();
            }
        }
    }

    /// <summary>
    /// A reward's icon sprite, put on an element as its background.
    /// </summary>
    public class RewardIcon
    {
        public readonly Sprite Sprite;

        public RewardIcon(Sprite sprite)
        {
            Sprite = sprite;
        }

        public void Set(VisualElement element)
        {
            if (element != null && Sprite != null)
            {
                element.style.backgroundImage = Sprite;
            }
        }
    }

    /// <summary>
    /// A reward's rarity as shown: its name on a label and in style class names.
    /// </summary>
    public class RewardRarityText
    {
        public readonly SYSALIN.Ship.Object.RarityType Rarity;

        public RewardRarityText(SYSALIN.Ship.Object.RarityType rarity)
        {
            Rarity = rarity;
        }

        public override string ToString() => Rarity.ToString();

        public void Set(Label label)
        {
            if (label != null)
            {
                label.text = ToString();
            }
        }
    }

    /// <summary>
    /// A message a reward shows (as a HUD warning, by its localisation key) when its action
    /// completes on this client.
    /// </summary>
    public class RewardMessage
    {
        public string messageKey;

        public void OnActionCompleteLocal()
        {
            if (!string.IsNullOrEmpty(messageKey))
            {
                UIManager.ShowWarningMessage(messageKey);
            }
        }
    }

    /// <summary>
    /// A cosmetic reward: equipping it asks for its material to be put on.
    /// </summary>
    public class RewardType_Cosmetic : RewardModel
    {
        /// <summary>
        /// Raised with the cosmetic whose material is to be equipped.
        /// </summary>
        public static event Action<RewardType_Cosmetic> MaterialEquipRequested;

        public void EquipMaterial()
        {
            MaterialEquipRequested?.Invoke(this);
        }
    }

    /// <summary>
    /// A credits reward: granted directly, never shown as a pop-up.
    /// </summary>
    public class RewardType_Credits : RewardModel
    {
    }

    /// <summary>
    /// An ability given as a reward.
    /// </summary>
    public class AbilityType : RewardModel
    {
    }

    /// <summary>
    /// Null tests on a reward model, read as on Unity objects.
    /// </summary>
    public static class RewardModelExtensions
    {
        public static bool IsNull(this RewardModel reward) => reward == null;

        public static bool IsNotNull(this RewardModel reward) => reward != null;
    }

    /// <summary>
    /// The loaded data of each type: what has been added, handed back by type.
    /// </summary>
    public static class LoadData
    {
        private static readonly List<object> _data = new List<object>();

        public static void Add(object data)
        {
            if (data != null && !_data.Contains(data))
            {
                _data.Add(data);
            }
        }

        public static IEnumerable<T> LoadAllDataOfType<T>()
        {
            foreach (var data in _data)
            {
                if (data is T typed)
                {
                    yield return typed;
                }
            }
        }
    }

    /// <summary>
    /// The rewards' shared settings, one for the game.
    /// </summary>
    public class RewardManager
    {
        public static RewardManager Instance { get; } = new RewardManager();

        public RewardConfigData configData = new RewardConfigData();
    }

    /// <summary>
    /// How rewards look: each rarity's colour (as Colors gives it).
    /// </summary>
    public class RewardConfigData
    {
        public Color GetRarityColor(RewardRarityText rarity)
        {
            return Colors.ReturnColorFromRarity(rarity != null ? rarity.Rarity : SYSALIN.Ship.Object.RarityType.None);
        }
    }
}
