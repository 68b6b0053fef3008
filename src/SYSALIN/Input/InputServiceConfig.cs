/*
 * A ScriptableObject asset, created from the editor's asset menu, that carries a localized string
 * table and a static handle to one shared instance.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Tables;

namespace SYSALIN.Input
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Input/InputServiceConfig")]
    public class InputServiceConfig : ScriptableObject
    {
        public const string PATH = "InputServiceConfig";

        public static InputServiceConfig _instance;

        /// <summary>
        /// Returns the stored field as is; nothing here loads the asset.
        /// </summary>
        public static InputServiceConfig Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _instance;
            }
        }

        public LocalizedStringTable LocalizationData;
    }
}
