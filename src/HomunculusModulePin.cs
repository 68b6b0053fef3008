using SYSALIN.Client.Ship.Views;
using UnityEngine;

/// <summary>
/// The pin of the module that the homunculus docks into: its eject warning diode.
/// </summary>
public class HomunculusModulePin : MonoBehaviour
{
    [SerializeField] public Diode EjectWarningDiode;
}
