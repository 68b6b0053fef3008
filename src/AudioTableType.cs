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
    Undefined
}
