/*
 * Disposing calls GUILayout.EndVertical, closing a vertical group the caller began.
 */
using System;
using UnityEngine;

public class GUIVertical : IDisposable
{
    public void Dispose()
    {
        GUILayout.EndVertical();
    }
}
