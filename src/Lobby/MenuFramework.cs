using System.Collections.Generic;

/// <summary>
/// The menus open at the top level, by name.
/// </summary>
public class MenuFramework
{
    private static MenuFramework _instance;

    public static MenuFramework Instance => _instance ??= new MenuFramework();

    public readonly HashSet<string> TopLevelMenus = new HashSet<string>();

    public void ToggleMenuTopLevel(string menu, bool open)
    {
        if (open)
            TopLevelMenus.Add(menu);
        else
            TopLevelMenus.Remove(menu);
    }
}
