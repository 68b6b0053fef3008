using UnityEngine;

public partial class GameManager
{
    /// <summary>
    /// The local user's player data.
    /// </summary>
    public static SYSALIN.Client.Player.UserablePlayer UserablePlayer => SYSALIN.Client.Player.MetaDB.userablePlayer;

    /// <summary>
    /// Unloads the assets nothing uses any more and collects the garbage.
    /// </summary>
    public static void ClearResourcesMemory()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
