/*
 * Fills the title screen's news slots from an OnlineNewsListing. LoadNews finds the slot elements
 * (those with class "news-off" under "NewsRoot") and resets the listing's queue. It then calls
 * SetNewsInfo for slots 0, 1 and 2, each taking the next item for the current locale. SetNewsInfo
 * with an out-of-range index, such as the -2 that RefreshNews passes, instead unhooks every slot.
 * Click handlers are kept per slot so that a slot can be rewired without the old handler staying
 * attached.
 */
using System;
using System.Collections.Generic;
using Client.Player.Interactions;
using SYSALIN.Game.Player;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UIElements;

public class TitleNews
{
    public TitleMenu _titleMenu;
    public VisualElement[] _newsElements;
    public OnlineNewsListing _onlineNewsInfo;
    /// <summary>
    /// UnregisterCallback needs the same delegate that was registered, so each slot's handler is
    /// kept here.
    /// </summary>
    public Dictionary<VisualElement, EventCallback<ClickEvent>> _newsCallbacks = new Dictionary<VisualElement, EventCallback<ClickEvent>>();

    public void SetNewsInfo(int index)
    {
        // Finds the slots lazily when SetNewsInfo runs before LoadNews.
        if (_newsElements == null)
        {
            if (_titleMenu == null)
            {
                _titleMenu = MenuScreenManager.GetMenuScreenByNavType(NavType.TitleMenu) as TitleMenu;
            }
            
            _newsElements = _titleMenu.UIDoc.rootVisualElement.Q<VisualElement>("NewsRoot").Query<VisualElement>(className: "news-off").ToList().ToArray();
        }

        if (_newsCallbacks == null)
        {
            _newsCallbacks = new Dictionary<VisualElement, EventCallback<ClickEvent>>();
        }

        // Any index outside 0 to Length-1 clears every slot. For example, with three slots, both
        // -2 and 3 remove the load-in class, unregister each handler and empty the map.
        if (index > _newsElements.Length - 1 || index < 0)
        {
            foreach (KeyValuePair<VisualElement, EventCallback<ClickEvent>> keyValuePair in _newsCallbacks)
            {
                keyValuePair.Key.Q<VisualElement>("NotLoadedState")?.RemoveFromClassList("news-load-in");
                keyValuePair.Key.UnregisterCallback(keyValuePair.Value);
            }

            _newsCallbacks?.Clear();
            
            return;
        }
        
        // Clears only this slot's callback, so the other slots stay wired.
        if (_newsCallbacks.TryGetValue(_newsElements[index], out EventCallback<ClickEvent> previousCallback))
        {
            _newsElements[index].Q<VisualElement>("NotLoadedState")?.RemoveFromClassList("news-load-in");
            _newsElements[index].UnregisterCallback(previousCallback);
            _newsCallbacks.Remove(_newsElements[index]);
        }
        
        OnlineNewsInfo news = null;
        
        if (_onlineNewsInfo != null)
        {
            // Uses the Localisation provider's country code when one is set, otherwise the
            // localized "Common_Localization_Locale" string.
            news = _onlineNewsInfo.GetNextNews(TitleMenu.Instance.Localisation ? TitleMenu.Instance.Localisation.LocaleAsCountryCode : new LocalizedUIString("Common_Localization_Locale", "US").GetLocalizedString());
        }

        if (news != null)
        {
            // The closure captures this item. External links open as they are, and other links get
            // the player session id and user id appended.
            _newsCallbacks.Add(_newsElements[index], (ClickEvent a) =>
            {
                _ = new UIWebBrowserLaunch(news.Relevancy == OnlineNewsInfo.UrlRelevancy.External ? news.Link : news.Link + "&playerId=" + PlayerManager.LocalSessionInfo.PlayerSessionId + "&userId=" + PlayerManager.GetLocalPlayerId()).Open(null);
            });
            _newsElements[index].RegisterCallback(_newsCallbacks[_newsElements[index]]);

            ApplyNews(_newsElements[index], news);
        }
        else
        {
            // With no item, the slot shows the localized empty-state title and gets no click
            // handler; any exception here is ignored.
            try
            {
                _newsElements[index].Q<VisualElement>("Loaded")?.Q<Label>("NewsTitle")?.SetLocalizedText("NewsEmptyState");
            }
            catch (Exception) { }
        }

        // The load-in class is added for both filled and empty slots, and it is removed only when
        // a slot is cleared.
        _newsElements[index].Q<VisualElement>("NotLoadedState")?.AddToClassList("news-load-in");
    }

    public void RefreshNews()
    {
        // Clears every slot first, so reloading never stacks handlers.
        SetNewsInfo(-2);
        LoadNews();
    }

    /// <summary>
    /// Writes one item into a slot. A missing description becomes tab padding, and the date shows
    /// only when the listing enables dates. All tag-root elements are deactivated, then the tag
    /// class matching the item and the "tag-" plus its numeric value are activated. The image shows
    /// only when ImageEnabled is set and BackgroundId is positive, and a NullReferenceException
    /// hides it instead. The call-to-action loses "news-button" for None and Error.
    /// </summary>
    public void ApplyNews(VisualElement ve, OnlineNewsInfo news)
    {
        VisualElement _loadedVE = ve.Q<VisualElement>("Loaded");
        Debug.Log($"applying news at: {_loadedVE.parent.parent.name}, {news.Title}");
        
        _loadedVE.Q<Label>("NewsTitle").SetLocalizedText(news.Title);

        if (string.IsNullOrEmpty(news.Description))
        {
            _loadedVE.Q<Label>("NewsBody").text = "\t\t";
        }
        else
        {
            _loadedVE.Q<Label>("NewsBody").SetLocalizedText(news.Description);
        }
        
        // Only reached with an item, which GetNextNews returned, so _onlineNewsInfo is set here.
        if (_onlineNewsInfo.DateEnabled)
        {
            _loadedVE.Q<Label>("NewsDate").SetLocalizedText(news.PublishedDate ?? "--/--/--");
        }
        else
        {
            _loadedVE.Q<Label>("NewsDate").SetLocalizedText("--/--/--");
        }
            

        ve.Query<VisualElement>(className: "tag-root").ForEach(tagVE => tagVE.RemoveFromClassList("tag--active"));

        switch (news.Tag)
        {
            case OnlineNewsInfo.TagType.None:
                _loadedVE.Q<VisualElement>(null, "tag-root", "tag__none").AddToClassList("tag--active");
                break;
            case OnlineNewsInfo.TagType.New:
                _loadedVE.Q<VisualElement>(null, "tag-root", "tag__new").AddToClassList("tag--active");
                break;
            case OnlineNewsInfo.TagType.Event:
                _loadedVE.Q<VisualElement>(null, "tag-root", "tag__event").AddToClassList("tag--active");
                break;
            case OnlineNewsInfo.TagType.Update:
                _loadedVE.Q<VisualElement>(null, "tag-root", "tag__update").AddToClassList("tag--active");
                break;
            case OnlineNewsInfo.TagType.Highlight:
                _loadedVE.Q<VisualElement>(null, "tag-root", "tag__highlight").AddToClassList("tag--active");
                break;
        }

        if (news.ImageEnabled && news.BackgroundId > 0)
        {
            try
            {
                _ = ImageCache.Instance.SetUITextureFromInstanceId(news.BackgroundId, ve, "news-image");
                ve.Q<VisualElement>(null, "body-mask", "news-image").RemoveFromClassList("image-off");
            }
            catch (NullReferenceException)
            {
                ve.Q<VisualElement>(null, "body-mask", "news-image").AddToClassList("image-off");
                Debug.LogError($"Code Eval: ERR:001");
            }
        }
        else
        {
            ve.Q<VisualElement>(null, "body-mask", "news-image").AddToClassList("image-off");
        }
        
        VisualElement buttonVE = ve.Q<VisualElement>("news-cta");
        buttonVE.Q<Label>("news-button-text").SetLocalizedText(news.ButtonText);
        
        if (news.ButtonStyle is OnlineNewsInfo.ButtonTypeStyleType.None or OnlineNewsInfo.ButtonTypeStyleType.Error)
        {
            buttonVE.RemoveFromClassList("news-button");
        }
        else
        {
            buttonVE.AddToClassList("news-button");
        }

        switch (news.ButtonStyle)
        {
            case OnlineNewsInfo.ButtonTypeStyleType.None:
                // A transparent space keeps the label's layout while showing no text.
                buttonVE.Q<Label>("news-button-text").text = "<color=#00000000> </color>";
                break;
            case OnlineNewsInfo.ButtonTypeStyleType.Error:
                buttonVE.Q<VisualElement>().AddToClassList("error-cta");
                break;
            case OnlineNewsInfo.ButtonTypeStyleType.Standard:
                break;
            case OnlineNewsInfo.ButtonTypeStyleType.StandardConfirm:
                buttonVE.Q<VisualElement>().AddToClassList("highlight-cta");
                break;
        }
        
        buttonVE.SetEnabled(false);

        ve.Q<VisualElement>(null, "tag-root", "tag-" + ((int)news.Tag).ToString()).AddToClassList("tag--active");
        ve.Q<VisualElement>("news-cta").SetEnabled(true);
    }

    public void LoadNews()
    {
        // Re-finds the slots on each load, so the UI's current elements are used.
        SetupTitleMenu();

        OnlineNewsListing listing = _titleMenu != null ? _titleMenu.OnlineNewsListing : null;

        if (listing != null)
        {
            _onlineNewsInfo = listing;
            _onlineNewsInfo.ResetQueue();
        }
        else
        {
            // Without a listing, each of the three slots below shows the empty state.
            _onlineNewsInfo = null;
        }

        SetNewsInfo(0);
        SetNewsInfo(1);
        SetNewsInfo(2);
    }

    /// <summary>
    /// Resolves the title menu when none is set and re-queries the slots each call; with no title
    /// menu it returns and leaves the old slots as they were.
    /// </summary>
    public void SetupTitleMenu()
    {
        if (_titleMenu == null)
        {
            _titleMenu = MenuScreenManager.GetMenuScreenByNavType(NavType.TitleMenu) as TitleMenu;
        }

        if (_titleMenu == null)
        {
            return;
        }
        
        _newsElements = _titleMenu.UIDoc.rootVisualElement.Q<VisualElement>("NewsRoot").Query<VisualElement>(className: "news-off").ToList().ToArray();
    }
}
