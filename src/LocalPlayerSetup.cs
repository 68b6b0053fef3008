/*
 * Per-user player choices kept as user data, with a default name and empty selections.
 */
using UnityEngine;

public class LocalPlayerSetup : UserData
{
    public string Name = "Default";
    public string SelectedQuest = "";
    public string SelectedShip = "";
}
