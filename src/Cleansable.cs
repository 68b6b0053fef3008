using UnityEngine;

/// <summary>
/// An object that can be infected and cleansed again; objectives count it done while clean.
/// </summary>
public class Cleansable : MonoBehaviour
{
    public bool infected;
}
