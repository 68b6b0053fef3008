/*
 * Picks the icon collection for the running device and paints a binding's icon onto a UI Toolkit
 * element. The platform comes from Application.platform unless a word of SystemInfo.deviceModel
 * matches a collection's device ID; in that case that collection's first runtime platform is used.
 * The first collection listing the resolved platform is chosen. TrySetIcon then looks the path up
 * in it and sets the element's background and size. For non-exclusive gamepad icons it also fills
 * the child element named fill-mask.
 */
using System;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;
using PlatformAbstractionLayer;
[CreateAssetMenu(menuName = "ScriptableObjects/Input/ControllerIconCollections")]
public class InputDeviceIconCollections : ScriptableObject
{
    public const string KEYBIND_ICON_STYLE = "keybind-icon-style";
    public const string STEAMDECK_DEVICE_ID = "SteamOS";
    /// <summary>
    /// Name of the child element, found with Q, that receives the fill mask sprite.
    /// </summary>
    public const string FILL_MASK_NAME = "fill-mask";

    /// <summary>
    /// Used when a non-exclusive gamepad icon has no FillMask of its own.
    /// </summary>
    public Sprite FillMaskFallback;
    public ControllerIconCollection GamePadFallbackIconCollection;
    public ControllerIconCollection[] collections;



    /// <summary>
    /// Procedure
    /// 1) Object-oriented, platform-dependent robustness with a bare-minimum PC instalment.
    /// 
    /// 2) singular input, 1 = none, 2+ = back to first "entry point"
    /// Case 1: A binding was passed, no input combination 
    ///     a: assign icon
    /// Case 2: A binding was passed, an input combination
    ///     a: not the first input and return
    ///     b: assign icon
    /// 
    /// Case 3: Composite, AKA multiple bindings in sequence, assign icons in sequence.
    /// 
    /// </summary>
    /// <param name="inputBinding"></param>
    public bool TrySetIcon(InputBinding inputBinding, VisualElement targetVE)
    {
        // Returns false when the icon was set or the binding is composite. Returns true when there
        // is no collection for the platform or no icon for the path.
        ControllerIconCollection iconCollection = FindIconCollectionByPlatform();
        if (iconCollection != null)
        {
            // Composite bindings are not handled here, and the element is left untouched.
            if (inputBinding.isComposite) return false;

            // effectivePath includes any binding override. It is turned into the human-readable
            // form, so InputPath entries must be written in that form.
            var inputPath = InputControlPath.ToHumanReadableString(inputBinding.effectivePath);
            ControllerIconCollection.Icon icon = iconCollection.FindIcon(inputPath);
            if (icon != null)
            {
                SetBackgroundSprite(targetVE, icon.Sprite);
                // Only gamepad collections get a fill mask, and only for non-exclusive icons. The
                // target element is expected to have a fill-mask child.
                if (icon.IconStyle == IconStyle.NON_EXCLUSIVE && iconCollection.ControllerType == ControllerTypes.Gamepad)
                {
                    if (icon.FillMask != null)
                    {
                        SetBackgroundSprite(targetVE.Q(FILL_MASK_NAME), icon.FillMask);
                    }
                    else
                    {
                        SetBackgroundSprite(targetVE.Q(FILL_MASK_NAME), FillMaskFallback);
                    }
                }
                // The element is shown only on success. A missing icon hides it, and with no
                // collection its visibility is left as it was.
                targetVE.visible = true;
                return false;
            }
            else
            {
                targetVE.visible = false;
            }
        }
        return true;
    }
    /// <summary>
    /// Same flow as the binding overload, but the path is used as given, so it must already be in
    /// the table's human-readable form, and nothing is filtered as composite.
    /// </summary>
    public bool TrySetIcon(string inputPath, VisualElement targetVE)
    {
        ControllerIconCollection iconCollection = FindIconCollectionByPlatform();
        if (iconCollection != null)
        {
            ControllerIconCollection.Icon icon = iconCollection.FindIcon(inputPath);
            if (icon != null)
            {
                SetBackgroundSprite(targetVE, icon.Sprite);
                if(icon.IconStyle == IconStyle.NON_EXCLUSIVE && iconCollection.ControllerType == ControllerTypes.Gamepad)
                {
                    if (icon.FillMask != null)
                    {
                        SetBackgroundSprite(targetVE.Q(FILL_MASK_NAME), icon.FillMask);
                    }
                    else
                    {
                        SetBackgroundSprite(targetVE.Q(FILL_MASK_NAME), FillMaskFallback);
                    }
                }
                targetVE.visible = true;
                return false;
            }
            else
            {
                targetVE.visible = false;
            }
        }
        return true;
    }

    public ControllerIconCollection GetIconCollection()
    {
        return FindIconCollectionByPlatform();
    }


    public RuntimePlatform GetPlatform()
    {
        RuntimePlatform platform = Application.platform;

        // A null model becomes an empty string. Split always returns at least one element, so the
        // loop below runs even then.
        string[] deviceIDs = (SystemInfo.deviceModel ?? "").Split(' ');
        if (deviceIDs.Length > 0) 
        {
            foreach (var deviceID in deviceIDs)
            {
                // break leaves only this inner loop. A later word that also matches a device ID
                // overrides the platform set by an earlier word. With no match at all,
                // Application.platform is returned unchanged.
                foreach (ControllerIconCollection collection in collections)
                {
                    //switch from runtime platform to PAL's platform identifer,
                    //SteamOS is an example where we can break free from the runtime platform and connect to the device ID
                    if (collection.ContainsDeviceID(deviceID))
                    {
                        // The matched collection must list at least one runtime platform.
                        platform = collection.RuntimePlaforms[0];
                        break;
                    }

                }
            }
        }
        return platform;
    }

    /// <summary>
    /// Acts only when the active type is keyboard/mouse or gamepad. It then copies the platform
    /// collection's ControllerType into the shared static, provided that collection is the matching
    /// subclass.
    /// </summary>
    public void CheckActiveControllerType()
    {
        if (ControllerIconCollection.ActiveControllerType == ControllerTypes.KeyboardMouse)
        {
            // A platform collection of the other type yields null, and a null result is skipped.
            KeyboardMouseIconCollection kbmCollection = FindIconCollectionByPlatform() as KeyboardMouseIconCollection;
            if(kbmCollection)
            {
                ControllerIconCollection.ActiveControllerType = kbmCollection.ControllerType;
            }
        }
        else if (ControllerIconCollection.ActiveControllerType == ControllerTypes.Gamepad)
        {
            GamepadIconCollection gamepadCollection = FindIconCollectionByPlatform() as GamepadIconCollection;
            if (gamepadCollection)
            {
                ControllerIconCollection.ActiveControllerType = gamepadCollection.ControllerType;
            }
        }
    }

    /// <summary>
    /// Returns the first collection in array order that lists the device ID, or null.
    /// </summary>
    public ControllerIconCollection FindIconCollectionByDeviceID(string deviceID)
    {
        foreach (ControllerIconCollection collection in collections)
        {
            if (collection.ContainsDeviceID(deviceID))
            {
                return collection;
            }
        }
        return null;
    }


    /// <summary>
    /// Same search as FindIconCollectionByPlatform, but keyed on the platform that SystemPlatform
    /// detects rather than on Unity's runtime platform.
    /// </summary>
    public ControllerIconCollection FindIconCollectionByPalPlatform()
    {
        Platform platform = SYSALIN.SystemPlatform.Instance.DetectedSystemOS();
        foreach (var collection in collections)
        {
            if (collection.ContainsPlatform(platform))
            {
                return collection;
            }

        }
        return null;
    }


    /// <summary>
    /// Array order breaks ties: an earlier collection listing the same platform hides later ones.
    /// </summary>
    public ControllerIconCollection FindIconCollectionByPlatform()
    {
        RuntimePlatform runtimePlatform = GetPlatform();
        foreach (ControllerIconCollection collection in collections)
        {
            if (collection.ContainsPlatform(runtimePlatform))
            {
                return collection;
            }
        }
        return null;
    }

    /// <summary>
    /// Width and height come from the sprite's whole underlying texture. They equal the sprite's
    /// size only when the sprite covers that entire texture.
    /// </summary>
    public void SetBackgroundSprite(VisualElement ve, Sprite sprite)
    {
        ve.style.backgroundImage = new StyleBackground(sprite);

        //set dimensions of size
        ve.style.width = sprite.texture.width;
        ve.style.height = sprite.texture.height;
    }

    /// <summary>
    /// Logs every control path of every connected gamepad, in the raw path form rather than the
    /// human-readable form that TrySetIcon looks up.
    /// </summary>
    public void DumpAllGamepadPaths()
    {
        foreach (Gamepad item in Gamepad.all)
        {
            ReadOnlyArray<InputControl> controls = item.allControls;
            for (int i = 0; i < controls.Count; i++)
            {
                InputControl inputControl = controls[i];
                Debug.Log(inputControl.path);
            }
        }
    }
}
