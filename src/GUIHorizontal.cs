/*
 * Disposing calls GUILayout.EndHorizontal, closing a horizontal group the caller began.
 */
using System;
using UnityEngine;

public class GUIHorizontal : IDisposable
{
    public void Dispose()
    {
        GUILayout.EndHorizontal();
    }
}
