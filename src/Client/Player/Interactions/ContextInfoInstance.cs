/*
 * Holds the same icon, header and body data as the ContextInfo asset, but as a plain object made
 * with new. It can therefore be built and changed at runtime without creating a Unity asset. The
 * factories fill it from raw strings or from whole DefaultableLocalizedString values, or copy a
 * ContextInfo asset with only the body text replaced.
 */
namespace Client.Player.Interactions
{
    using System.Runtime.CompilerServices;
    using ResourceAssets;
    using UnityEngine;

    public class ContextInfoInstance : IResourceAssetContextInfo
    {
        public Sprite icon;

        public GUIDUnion Target;

        public DefaultableLocalizedString headerTextDefaultable;

        public DefaultableLocalizedString bodyTextDefaultable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfoInstance Create(string header, string body)
        {
            var result = new ContextInfoInstance();
            result.headerTextDefaultable.SetRaw(header);
            result.bodyTextDefaultable.SetRaw(body);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfoInstance Create(Sprite icon, string headerText, string bodyText)
        {
            var result = new ContextInfoInstance();
            result.icon = icon;
            result.headerTextDefaultable.SetRaw(headerText);
            result.bodyTextDefaultable.SetRaw(bodyText);
            return result;
        }

        /// <summary>
        /// Assigns the given strings as they are instead of calling SetRaw. Called with no
        /// arguments, every field keeps its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfoInstance Create(
            Sprite icon = default, DefaultableLocalizedString headerText = default, DefaultableLocalizedString bodyText = default)
        {
            var result = new ContextInfoInstance();
            result.icon = icon;
            result.headerTextDefaultable = headerText;
            result.bodyTextDefaultable = bodyText;
            return result;
        }

        /// <summary>
        /// Keeps the source's icon and header. It builds a new body from the raw text plus the
        /// source body's localizedHash, so the result carries the same hash with different text.
        /// The source asset itself is not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContextInfoInstance CopyWithNewBody(ContextInfo sourceInfo, string newBody)
        {
            return ContextInfoInstance.Create(
                icon: sourceInfo.icon,
                headerText: sourceInfo.headerTextDefaultable,
                bodyText: new DefaultableLocalizedString(newBody, sourceInfo.bodyTextDefaultable.localizedHash));
        }

        public DefaultableLocalizedString HeaderDefaultableLocalizedString { [MethodImpl(MethodImplOptions.NoInlining)] get => this.headerTextDefaultable; }

        public DefaultableLocalizedString BodyDefaultableLocalizedString { [MethodImpl(MethodImplOptions.NoInlining)] get => this.bodyTextDefaultable; }

        /// <summary>
        /// Follows the same read/write split as ContextInfo: the getter resolves through Get() and
        /// the setter stores raw text.
        /// </summary>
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
