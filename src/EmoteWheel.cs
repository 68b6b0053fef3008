/*
 * Radial emote picker built with UI Toolkit. Awake instantiates the menu from Prefab and fills it
 * with the emotes stored in the PlayerEmoteSelections variable, and Start adds it to the document
 * one frame later. Open shows the document and reloads the saved emotes. Close reads the
 * highlighted option, hides the document and clears the highlight.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UI.Core.Audio;
using UI.Ping;
using UnityEngine;
using UnityEngine.UIElements;

public class EmoteWheel : MonoBehaviour, IWheelMenu
{
    public const string RADIAL_OPTIONS_STYLE = "radial-options__six";

    public VisualTreeAsset Prefab;
    public UIAudioProvider uiAudio;
    public UIDocument doc;
    public RadialSelectionMenuVE radialMenu;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        radialMenu = Prefab.Instantiate().Q<RadialSelectionMenuVE>();
        radialMenu.hideFlags = HideFlags.HideAndDontSave;
        radialMenu.options = DSVariableProvider.Load<DSList>("PlayerEmoteSelections").ConvertAll<Emote>();
        radialMenu.SetSizeThree();
        // Copies the document's first style sheet onto the menu, which is built from a separate
        // tree, so the root must have at least one sheet.
        radialMenu.styleSheets.Add(doc.rootVisualElement.styleSheets[0]);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Start()
    {
        yield return null;
        // Make sure this wheel hasn't been destroyed during yield
        if (this)
            doc.rootVisualElement.Add(radialMenu);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<Emote> GetSelectedEmotes()
    {
        return DSVariableProvider.Load<DSList>("PlayerEmoteSelections").ConvertAll<Emote>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Close(out object selection)
    {
        selection = null;

        // A Selected value of -1 means nothing is highlighted, and selection stays null.
        if (radialMenu.radialMenu.Selected != -1)
            selection = radialMenu.options[radialMenu.radialMenu.Selected];

        doc.rootVisualElement.SetEnabled(false);
        doc.rootVisualElement.style.display = DisplayStyle.None;

        // Deselect runs only after the selection has been read, so the choice is not lost.
        radialMenu.radialMenu.Deselect();
        uiAudio.PlayRadialMenuClose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Open()
    {
        doc.rootVisualElement.SetEnabled(true);
        doc.rootVisualElement.style.display = DisplayStyle.Flex;

        // The options are reloaded on each open so emote choices changed since Awake appear, then
        // the menu is rebuilt to redraw them.
        radialMenu.options = GetSelectedEmotes();
        radialMenu.ForceRebuild();

        uiAudio.PlayRadialMenuOpen();
    }
}
