using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI.Core
{
    /// <summary>
    /// The UI's hold on the local player's data, reachable from elements built out of layouts.
    /// </summary>
    public class UICore : MonoBehaviour
    {
        public static UICore Instance { get; private set; }

        public UIPlayer Player = new UIPlayer();

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }

    /// <summary>The local player as the UI reads it: the items carried in the backpack.</summary>
    [Serializable]
    public class UIPlayer
    {
        public BackpackInventory PlayerBackpackInventory = new BackpackInventory();
    }

    /// <summary>The backpack's items; each kind of item has one global entry holding its data.</summary>
    [Serializable]
    public class BackpackInventory
    {
        public List<BackpackItem> Items = new List<BackpackItem>();

        /// <summary>The global entry for items of type T, keyed by the type's name.</summary>
        public BackpackItem GloabalItemOf<T>()
        {
            return Items.FirstOrDefault(item => item.ItemType == typeof(T).Name);
        }
    }

    /// <summary>One backpack entry: its item type and the JSON data it carries.</summary>
    [Serializable]
    public class BackpackItem
    {
        public string ItemType;
        public string CustomData;
    }

    /// <summary>A piece of gear and the highest rank it lets the player reach.</summary>
    [Serializable]
    public class Equipment
    {
        public int Rank;
        public bool Equipped;
    }

    /// <summary>The player's gear, as the global Equipment entry's data holds it.</summary>
    [Serializable]
    public class EquipmentInventory
    {
        public List<Equipment> Items = new List<Equipment>();

        public List<Equipment> GetEquipped()
        {
            return Items.FindAll(item => item.Equipped);
        }
    }

    /// <summary>Rank helpers for gear.</summary>
    public static class EquipmentExtensions
    {
        /// <summary>The highest rank that the gear lets the player reach; 0 without gear.</summary>
        public static int GetMaxRank(this IEnumerable<Equipment> equipment)
        {
            return equipment.Select(item => item.Rank).DefaultIfEmpty(0).Max();
        }
    }
}
