/*
 * Defines an info asset that holds an icon plus a header and a body text, each kept as a
 * DefaultableLocalizedString. The static factories build runtime instances with
 * ScriptableObject.CreateInstance and write raw text into both strings. The HeaderText and
 * BodyText properties read through Get() and write through SetRaw, so assigned text is stored raw
 * and reads come back through the string's own resolution.
 */
namespace Client.Player.Interactions
{
    using System;
    using System.Runtime.CompilerServices;
    using SYSALIN.Client;
    using SYSALIN.Ship.Object;
    using ResourceAssets;
    using UnityEngine;

    [CreateAssetMenu(menuName = "CG/ContextInfo/ContextInfo")]
    public partial class ContextInfo : SelfReferencingScriptableObject, IResourceAssetContextInfo
    {
        [SerializeField]
        public Sprite icon;

        /// <summary>
        /// Not serialized, so it is never saved with the asset and starts at its default in every
        /// loaded or created instance.
        /// </summary>
        [NonSerialized]
        public GUIDUnion Target;

        [SerializeField]
        public DefaultableLocalizedString headerTextDefaultable;

        [SerializeField]
        public DefaultableLocalizedString bodyTextDefaultable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfo Create(string header, string body)
        {
            var result = CreateInstance<ContextInfo>();
            result.headerTextDefaultable.SetRaw(header);
            result.bodyTextDefaultable.SetRaw(body);
            return result;
        }

        /// <summary>
        /// Leaves the icon and both texts as CreateInstance made them, with no raw text set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfo CreateEmptyInfo()
        {
            return CreateInstance<ContextInfo>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfo Create(Sprite icon, string headerText, string bodyText)
        {
            var result = CreateInstance<ContextInfo>();
            result.icon = icon;
            result.headerTextDefaultable.SetRaw(headerText);
            result.bodyTextDefaultable.SetRaw(bodyText);
            return result;
        }

        /// <summary>
        /// Exposes the whole strings rather than only their resolved text, for callers that need
        /// more than the result of Get().
        /// </summary>
        public DefaultableLocalizedString HeaderDefaultableLocalizedString { [MethodImpl(MethodImplOptions.NoInlining)] get => this.headerTextDefaultable; }

        public DefaultableLocalizedString BodyDefaultableLocalizedString { [MethodImpl(MethodImplOptions.NoInlining)] get => this.bodyTextDefaultable; }
        
        public string HeaderText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.headerTextDefaultable.Get();
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.headerTextDefaultable.SetRaw(value);
        }

        public string BodyText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.bodyTextDefaultable.Get();
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.bodyTextDefaultable.SetRaw(value);
        }

        public Sprite Icon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.icon;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.icon = value;
        }
    }
}
