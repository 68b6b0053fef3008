using TMPro;
using UnityEngine;

/// <summary>
/// The main menu's scene object; deviceEmulatorField shows the name the player goes by.
/// Instance is the one in the scene, null when there is none.
/// </summary>
public class Menu_Behaviours : MonoBehaviour
{
    public static Menu_Behaviours Instance { get; private set; }

    public TMP_InputField deviceEmulatorField;

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
