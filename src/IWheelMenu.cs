using UnityEngine;

/// <summary>
/// A wheel menu opened with Open; Close hands back the chosen selection through an out parameter.
/// </summary>
public interface IWheelMenu
{
    void Close(out object selection);

    void Open();
}
