using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ResourceAssets;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.UI;
using UI.Core;
using UnityEngine.UIElements;


/// <summary>
/// This script is used to localize a UI Document (UIToolkit). It will search for all elements in the document that are tagged
/// with "\%" and then replace the text with the localized string. You can also update the UI at any point by calling <see cref="Search"/>.
/// You can add this script to any object, or to a parent of multiple UI Documents. kThe UI Document component will
/// be added on this GameObject if it is not found on it.
/// 
/// You can tag any UI Element with \%keybank(value) or \%localizationbank(value).
/// keybank looks up key hints by name. Keep in mind this is one large table with localization for all projects that share this file, so use new key names sparingly.
/// localizationBank must already exist and will look up values from the shared Localization file.
/// </summary>
public partial class UILocalizationProvider : MonoBehaviour, ILocalizationProvider
{
    public Dictionary<VisualElement, IVELocalizator> itemLocalizations = new();
    
    [SerializeField] public LocalizedStringTable localizationData;
    
    private System.Action _reloadDelegate;
    public StringTable table;
    public IPanel panel;
    public VisualElement root;
    public Coroutine initCoroutine;

    public UIDocument doc;
    
    /// <summary>
    /// Method added to OnLocaleChanged
    /// </summary>
    public event System.Action OnLocaleChanged
    {
        add => _reloadDelegate = _reloadDelegate + value;
        remove => _reloadDelegate -= value;
    }

    public bool runTimeRootAdded;
    private VisualElement _runTimeRoot;

    public static void AddUILocalizationProviderAtRuntime(GameObject obj, LocalizedStringTable table, VisualElement root = null)
    {
        var locProvider = obj.AddComponent<UILocalizationProvider>();
        locProvider.localizationData = table;
        // The given root gets added under the document root once it exists, then replaced by the
        // document root.
        locProvider.runTimeRootAdded = root is not null;
        locProvider.doc = obj.GetComponent<UIDocument>();
        locProvider.root = root;
    }

    public void Awake()
    {
        if (!doc)
            doc = GetComponent<UIDocument>();
    }

    public void OnEnable()
    {
        if (!doc)
        {
            Debug.LogError("There is no UI document on: " + name + " please add a UI document or disable this script.");
            return;
        }

        initCoroutine = StartCoroutine(StartUI());
    }
    public void OnDisable()
    {
        // Resets the display index that StartUI changed to 20.
        if (doc)
            doc.panelSettings.targetDisplay = 0;
        if (initCoroutine != null)
            StopCoroutine(initCoroutine);
        // With no table loaded the locale handler was never subscribed, so there is nothing to
        // undo.
        if (table == null)
            return;

        LocalizationSettings.SelectedLocaleChanged -= Reload;
        itemLocalizations.Clear();
    }

    public IEnumerator StartUI()
    {
        // Display moves to 20 while loading and only returns to 0 in OnDisable.
        doc.panelSettings.targetDisplay = 20;
        var waiter = new WaitForEndOfFrame();
        yield return null;
        // The document root is not ready right away, so this waits frame by frame.
        while (doc.rootVisualElement == null)
            yield return waiter;

        if (runTimeRootAdded && (_runTimeRoot ??= root) is not null)
        {
            doc.rootVisualElement.Add(_runTimeRoot);
            root = doc.rootVisualElement;
        }
        else 
            root = doc.rootVisualElement;
        // Throws if the root is not attached to a panel yet.
        panel = root.panel ?? throw new System.Exception("NO PANEL!!!!!");
        Debug.Log(panel.GetHashCode());

        var tableOperation = localizationData.GetTableAsync();
        // Polls the async table load each frame before reading the table synchronously.
        while (!tableOperation.IsDone)
            yield return waiter;
        
        table = localizationData.GetTable();
        Debug.Log($"Localization table {table.LocaleIdentifier.Code} ( {localizationData.TableReference} ) was loaded.");
        Search(root);
        // Subscribed only after the first search so a locale change cannot arrive before the table
        // exists.
        LocalizationSettings.SelectedLocaleChanged += Reload;
        initCoroutine = null;
    }

    #region Expanded
    //lets extend it here! will add callbacks when ever we couple data

    //NOTE: this is called in the event, as well as after hitting update - it happens many times between the document visuals being made
    public void OnContextCouple(VisualElement element, DefaultableLocalizedString s, IPanel targetPanel)
    {
        // An element that already has a localizator is only rebound to this provider and
        // initialized again.
        if (GetLocalizator(element) is {} localizator)
        {
            localizator.localizator = this;
            localizator.Initialize();
            return;
        }

        // Elements from another panel are always passed on; on this panel, only tagged elements
        // are.
        if (panel != targetPanel || element.HasLocalizationTag())
            OnUpdated(element, targetPanel);
    }

    //I dont know if this is OnUpdated Altnernatively OnDataBind, but it has been set Updated/Bound many times when the doc, and therefore panel destroys the elements
    public void OnUpdated(VisualElement element, IPanel panel)
    {
        // A localizator is rebuilt when none exists or its panel is inactive, so elements rebuilt
        // with the document get fresh ones.
        if (element.HasLocalizationTag() && GetLocalizator(element) is null or {Panel: {active: false}})
        {
            switch (element)
            {
                case TextElement textElement:
                {
                    itemLocalizations[element] = new TextELocalizator{ve = textElement, localizator = this}.Initialize();
                    break;
                }
                case DropdownField field:
                {
                    itemLocalizations[element] = new DropdownLocalizator{ve = field, localizator = this}.Initialize();
                    break;
                }
                // Only TextElement and DropdownField are localized; other element types are
                // skipped.
                default: //probably not needed but might eventually need more stuff
                    break;
            }
        }
    }

    #endregion
    
    #region ILocalizationProvider
    
    public IVELocalizator GetLocalizator(VisualElement element)
    {
        if (itemLocalizations == null || element == null)
            return null;
        

        return itemLocalizations.GetValueOrDefault(element);
    }
    #endregion

    #region Data

    public void Reload(Locale obj)
    {
        // Reads the table again for the new locale, relocalizes, then tells listeners.
        table = localizationData.GetTable();
        Search(root);
        foreach (var localizator in itemLocalizations.Values)
            localizator.Localize();
        _reloadDelegate?.Invoke();
    }

    public string GetLocalised(string table, string key)
    {
        return LocalizationSettings.StringDatabase.GetLocalizedString(table, key);
    }

    public string GetLocalised(string key)
    {
        // Returns null when the key has no entry in the table.
        return table.GetEntry(key)?.LocalizedValue;
    }

    public string ReplaceTagsInStringWithGamepadDetect(string text)
    {
        return Regex.Replace(text, UIUtility.KeyRegex, m =>
                                                       {
                                                           // Group 1 of the match is the key name; a valid key
                                                           // hint becomes a sprite tag, anything else a
                                                           // localized string.
                                                           var keyHint = KeyHintCache.GetKeyHint(m.Groups[1].Value);

                                                           if (keyHint.Valid)
                                                           {
                                                               var input = OS.InputState.GetCurrentDevice();
                                                               // The version comes from the device enum value minus
                                                               // one; gamepads go one lower, undefined or
                                                               // all-device input uses 2.
                                                               var version = ( (int)input ) - 1; //Code.Core.Input.Keyboard

                                                               if (BoardUtility.IsGamepadDevice(input))
                                                                   version--;
                                                               else if (input is GameInputDevices.Undefined or GameInputDevices.All)
                                                                   version = 2;

                                                               return $"<sprite name={keyHint.ConsoleKeyCode}.{version}.1>";
                                                           }

                                                           return GetLocalised(m.Groups[1].Value);
                                                       });
    }

    public bool TextBeginsWithKeybind(string text)
    {
        var match = Regex.Match(text, UIUtility.KeyRegex);
        // Only a match at position 0 counts as a leading keybind.
        return match.Success && match.Index == 0;
    }

    public void Search(VisualElement root)
    {
        // Text elements and dropdowns are handled in separate passes.
        root.Query<TextElement>().ForEach(textElement => OnUpdated(textElement, panel));
        root.Query<DropdownField>().ForEach(dropdownField => OnUpdated(dropdownField, panel));
    }

    #region Unused
    public void OnAdded(VisualElement addedVE,IPanel Panel)
    {
        
    }
    
    

    public void OnDestroy()
    {
        _reloadDelegate = null;
        localizationData = null;
        if (itemLocalizations is not null)
            itemLocalizations.Clear();
    }
    #endregion

    #endregion
}

public abstract partial class VELocalizator<T> : IVELocalizator
{
    public T ve;
    public ILocalizationProvider localizator { get; set; }
    
    public abstract void Setup();
    public abstract void Localize();

    public void CheckForKeybind(TextElement textElement, string text)
    {
        // Only a UILocalizationProvider can detect a leading keybind; any other provider never
        // shows an icon.
        bool beginsWith = localizator is UILocalizationProvider provider && provider.TextBeginsWithKeybind(text);
        textElement.SetIconActive(beginsWith);

        if (beginsWith)
            SetVisualClass(textElement, visibleBox: false);
        else
            textElement.RemoveFromClassList(KeyHintConsts.KEY_HINT_CLASS);
    }

    public void SetVisualClass(VisualElement ve, bool visibleBox)
    {
        ve.visible = visibleBox;
        // The box is hidden but keeps the key hint class.
        ve.AddToClassList(KeyHintConsts.KEY_HINT_CLASS);
    }

    public bool TrySetIcon(TextElement textElement, string text)
    {
        // Same device-to-version mapping as the provider, but Steam Deck Big Picture also counts
        // as gamepad and more devices map to 2.
        bool beginsWith = localizator is UILocalizationProvider provider && provider.TextBeginsWithKeybind(text);
        textElement.SetIconActive(beginsWith);

        if (!beginsWith)
            return false;
        
        SetVisualClass(textElement, false);
        var keyHint = KeyHintCache.GetKeyHint(Regex.Match(text, UIUtility.KeyRegex).Groups[1].Value);

        if (!keyHint.Valid)
            return false;
        
        var device = OS.InputState.GetCurrentDevice();
        int version = (int)device - 1;

        if (OS.SteamManager.SteamDeck_IsInBigPicture() || BoardUtility.IsGamepadDevice(device))
            version--;
        else if (device is GameInputDevices.Undefined or GameInputDevices.All or GameInputDevices.VirtualJoystick or GameInputDevices.Xbox)
            version = 2;

        textElement.SetIconType(keyHint.ConsoleKeyCode + "." + version);
        return true;

    }

    public System.Tuple<string, string> GetTableEntry(string text)
    {
        string table = NamesUtility.GetTableFromString(text)!;
        bool hasTable = table != null;
        string key = hasTable ? NamesUtility.GetKeyFromValue(text, table: false) : text;
        // The no-localize tag is removed from the key; an empty key throws here.
        if (key[0] == TableUtility.TAG_NO_LOCALIZE[0])
            key = key[1..];
        // With no table in the text, the parent element's name is used as the table.
        return System.Tuple.Create(hasTable ? table : (ve as VisualElement).parent.name, key);
    }
}

public interface ILocalizationProvider
{
    string GetLocalised(string key);
    /// <summary>
    /// Default indexer so a provider can be read as provider[key].
    /// </summary>
    string this[string key] => GetLocalised(key);
    event System.Action OnLocaleChanged;
    string GetLocalised(string table, string key);
}
