using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Selects which audio table a UI sound belongs to. Undefined means none.
/// </summary>
public enum AudioTableType
{
    ApplySounds,
    AstralMap,
    Button,
    ContentScroller,
    ContextInfo, 
    Fabricator, 
    List,
    Loadout,
    Ping,
    PlayerRankIcon,
    SocialMedia,
    Tabs,
    TitleNews,
    Token,
    Undefined,
    /// <summary>
    /// Sounds shared by every table, used when a sound has no table of its own.
    /// </summary>
    Global
}
