/*
 * A context info asset for one news item. It adds a language and a link to the base header, body
 * and icon. Create builds one in code.
 */
using DG.Tweening;
using Sirenix.Serialization;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

namespace Client.Player.Interactions {
    [CreateAssetMenu(menuName = "CG/ContextInfo/News Context Info")]
    public partial class NewsContextInfo : ContextInfo
    {
        [SerializeField]
        public string lang;
        [SerializeField]
        public string Link;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NewsContextInfo Create(string title, string description, string link, string lang,
            Texture2D image)
        {
            // The asset is named "<lang>_<title>", so lang "en" and title "Patch" give "en_Patch",
            // and a null lang simply drops out. The icon is a sprite covering the whole texture
            // with a centred pivot, or null when there is no image.
            return new NewsContextInfo
            {
                name = "" + lang + "_" + title,
                HeaderText = title,
                BodyText = description,
                Icon = image != null ? Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f)) : null,
                Link = link,
                lang = lang,
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLang()
        {
            return lang;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLink()
        {
            return Link;
        }
    }
}
