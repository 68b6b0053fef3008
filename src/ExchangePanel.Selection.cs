using System.Collections.Generic;

public partial class ExchangePanel
{
    public const string SELECTED_STYLE = "exchange-entry--selected";

    /// <summary>
    /// The selected recipe; null before one is selected.
    /// </summary>
    public LootExchangeInfo Selected;

    /// <summary>
    /// The recipes the panel lists, in the exchange manager's order.
    /// </summary>
    public ExchangeList exchangeList
    {
        get
        {
            var list = new ExchangeList();
            foreach (LootExchangeInfo recipe in ExchangeLootManager.Instance.Recipes)
                list.Elements.Add(new ExchangeList.Element { value = recipe });
            return list;
        }
    }

    /// <summary>
    /// The player's rewards changed: the rows are made if there are none yet, and every row's
    /// counts and button are refreshed.
    /// </summary>
    public void RewardsChanged()
    {
        if (_exchangeEntries.Count <= 0)
            UpdateAllEntries();
        UpdateButtons();
    }

    /// <summary>
    /// Selects a recipe: its row alone gets the selected style.
    /// </summary>
    public void SetSelection(LootExchangeInfo recipe)
    {
        Selected = recipe;
        foreach (KeyValuePair<LootExchangeInfo, ExchangeEntry> pair in _exchangeEntries)
            pair.Value.Root?.EnableInClassList(SELECTED_STYLE, ReferenceEquals(pair.Key, recipe));
    }

    /// <summary>
    /// Refreshes every row: its counts, and its exchange button enabled only when the player
    /// holds the required amount.
    /// </summary>
    public void UpdateButtons()
    {
        foreach (LootExchangeInfo recipe in new List<LootExchangeInfo>(_exchangeEntries.Keys))
            UpdateExchangeEntry(recipe);
    }

    /// <summary>
    /// The recipes of the panel, each as an element holding it in value.
    /// </summary>
    public class ExchangeList
    {
        public readonly List<Element> Elements = new List<Element>();

        public class Element
        {
            public LootExchangeInfo value;
        }
    }
}
