namespace Client.Player.Interactions
{
    using System;
    using System.Collections.Generic;
    using SYSALIN.Client.Player.Interactions;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public partial class ContextInfo
    {
        /// <summary>
        /// Who asked for a context popup; a higher priority wins over a lower one.
        /// </summary>
        public enum ContextPriority
        {
            Default,
            Interaction,
            Hint
        }

        /// <summary>
        /// The asset this one was made from; the info itself when it was not derived.
        /// </summary>
        [SerializeField]
        public ContextInfo baseContextInfo;

        public ContextInfo BaseContextInfo => baseContextInfo != null ? baseContextInfo : this;

        public string ContextInfoName => name;

        /// <summary>
        /// How rare the described item is; lists sort by it.
        /// </summary>
        [SerializeField]
        public SYSALIN.Ship.Object.RarityType Rarity;

        [NonSerialized]
        public ContextPriority ContextInfoPriority = ContextPriority.Default;

        /// <summary>
        /// The object the context is about (the one that receives its skills and effects).
        /// </summary>
        [NonSerialized]
        public GameObject receiver;

        [NonSerialized]
        public bool IsEnabled;

        /// <summary>
        /// The scene whose networked objects the context resolves; null until filled.
        /// </summary>
        [NonSerialized]
        public Scene? MultiplayerScene;

        /// <summary>
        /// The builders (hints, interactables) currently showing this context.
        /// </summary>
        [NonSerialized]
        public readonly HashSet<object> ActiveContextBuilders = new HashSet<object>();

        /// <summary>
        /// Raised when a context asks to be shown (Show) and when its first builder enables it.
        /// </summary>
        public static event Action<ContextInfo> OnShowRequested;

        /// <summary>
        /// Raised when the last builder of a context disables it.
        /// </summary>
        public static event Action<ContextInfo> OnHideRequested;

        public bool IsBuilt => ActiveContextBuilders.Count > 0;

        /// <summary>
        /// Fills the multiplayer part of the context: the scene the networked objects live in.
        /// </summary>
        public void FillEntireMultiplayerContext()
        {
            MultiplayerScene = SceneManager.GetActiveScene();
        }

        /// <summary>
        /// The view model the context popup shows for this info.
        /// </summary>
        public ContextInfoViewModel GetViewModel()
        {
            return new ContextInfoViewModel
            {
                Header = HeaderText,
                Body = BodyText,
                Icon = icon,
                AssetGuid = Target,
                source = this
            };
        }

        public void SetIsEnabled(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Shows the context: its listeners hear it, and its header goes out as a system message,
        /// which the local player posts on the HUD.
        /// </summary>
        public void Show()
        {
            OnShowRequested?.Invoke(this);
            SYSALIN.Game.CgGlobal.RaiseSystemMessageReceived(new SYSALIN.Game.CgGlobal.SystemMessageEventArgs { Header = HeaderText });
        }

        public void EnableContextBuilder(object builder)
        {
            if (ActiveContextBuilders.Add(builder) && ActiveContextBuilders.Count == 1)
            {
                OnShowRequested?.Invoke(this);
            }
        }

        public void DisableContextBuilder(object builder)
        {
            if (ActiveContextBuilders.Remove(builder) && ActiveContextBuilders.Count == 0)
            {
                OnHideRequested?.Invoke(this);
            }
        }
    }
}
