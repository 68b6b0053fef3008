/*
 * A serializable pair of localized strings: a description and its inverted form. The String and
 * StringInverted getters both return the default for string, which is null, whatever the two
 * fields hold.
 */
using System;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.DataTables.Types
{
    [Serializable]
    public struct DynamicConditionLocalizationTableData
    {
        [SerializeField] public DefaultableLocalizedString description;
        [SerializeField] public DefaultableLocalizedString descriptionInverted;

        public string String
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public string StringInverted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }
    }
}
