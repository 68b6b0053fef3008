/*
 * Disposing writes m_initState back to GUI.enabled when a using block ends.
 */
using System;
using UnityEngine;

public class GUIEnabled : IDisposable
{
    public bool m_initState;

    public void Dispose()
    {
        GUI.enabled = m_initState;
    }
}
