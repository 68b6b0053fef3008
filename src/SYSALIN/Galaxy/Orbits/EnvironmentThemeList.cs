/*
 * A ScriptableObject list that maps theme guids to file names, from which FindByGuid loads the
 * matching EnvironmentTheme through Resources.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    [CreateAssetMenu(fileName = "EnvironmentThemes", menuName = "ScriptableObjects/EnvironmentThemeList")]
    public class EnvironmentThemeList : ScriptableObject
    {
        public List<EnvironmentThemeEntry> list;
        public static EnvironmentThemeList Instance {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] NameList()
        {
            // Filenames come back in list order, one per entry, including empty or repeated ones.
            var count = list.Count;
            var strList = new string[count];
            for(int i = 0; i < count; i++)
            {
                strList[i] = list[i].filename;
            }

            return strList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EnvironmentTheme FindByGuid(string guid)
        {
            // The search is linear and stops at the first entry with a matching guid, even if
            // loading it fails, so a later duplicate guid is never tried.
            foreach(var entry in Instance.list)
            {
                if (entry.guid != guid)
                    continue;
                
                // Example: "Themes/Deep.asset" becomes "Deep", so the theme is loaded by that bare
                // name from the top level of a Resources folder.
                var path = System.IO.Path.GetFileNameWithoutExtension(entry.filename);
                var theme = Resources.Load<EnvironmentTheme>(path);
                if (theme == null)
                {
                    Debug.LogWarning("Could not find EnvironmentTheme at path: " + entry.filename);
                }
                return theme;
            }

            Debug.LogWarning("fileName not found in Instance with guid: " + guid);
            return null;
        }
        
        [System.Serializable]
        public class EnvironmentThemeEntry
        {
            public string filename;
            public string guid;
        }
    }
}
