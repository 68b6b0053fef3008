/*
 * Asset that describes one controller icon set: the device IDs, abstraction-layer platforms and
 * runtime platforms it applies to, and a table from input control paths to sprites.
 * InputDeviceIconCollections scans these arrays to pick a set and then an icon.
 * ActiveControllerType is static, so every collection shares it.
 */
using System;
using UnityEngine;
using PlatformAbstractionLayer;
using Photon.Pun;
using UnityEngine.SocialPlatforms;
using UnityEngine.UIElements;
using UnityEngine.InputSystem.XR;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Interactions;

[CreateAssetMenu(menuName = "ScriptableObjects/Input/ControllerIconCollection")] 
public class ControllerIconCollection : ScriptableObject
{
    [Serializable]
    public class Icon
    {
        public string InputPath;
        public Sprite Sprite;
        public Sprite FillMask;
        public IconStyle IconStyle;
    }

    public static ControllerTypes ActiveControllerType;
    public string[] DeviceIDs;
    public Platform[] PalPlatforms;
    public RuntimePlatform[] RuntimePlaforms;
    public ControllerTypes ControllerType;
    public Icon[] Icons;

    /// <summary>
    /// Source of input path found at url below
    /// https://docs.unity3d.com/Packages/com.unity.inputsystem@1.0/manual/ControlPathInfrastructure.html#mapping--lookup--and-matching-for-controls
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public Icon FindIcon(string path)
    {
        // Exact string match on InputPath, and the first match wins, so a duplicate path hides
        // later entries. Logs and returns null when nothing matches.
        for (int i = 0; i < Icons.Length; i++)
        {
            Icon icon = Icons[i];
            if (icon.InputPath == path)
            {
                return icon;
            }
        }

        Debug.Log($"Couldn't find {path} you hollar at Robin for a fix");
        return null;
    }

    public bool ContainsDeviceID(string deviceID)
    {
        // Array.IndexOf uses string equality, so the device ID must match an entry exactly.
        return Array.IndexOf(DeviceIDs, deviceID) > -1;
    }

    public bool ContainsPlatform(RuntimePlatform runtimePlatform)
    {
        for (int i = 0; i < RuntimePlaforms.Length; i++)
        {
            if (RuntimePlaforms[i] == runtimePlatform)
            {
                return true;
            }
        }
        return false;
    }
    public bool ContainsPlatform(Platform palPlatform)
    {
        for (int i = 0; i < PalPlatforms.Length; i++)
        {
            if (PalPlatforms[i] == palPlatform)
            {
                return true;
            }
        }
        return false;
    }
}
