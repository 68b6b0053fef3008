/*
 * Holds a UI document and a credits CSV asset; Start does nothing.
 */
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UIElements;

public class CreditsTab : MonoBehaviour
{
    public UIDocument uidoc;

    public TextAsset CreditsCSV;

    public void Start() { }
}
