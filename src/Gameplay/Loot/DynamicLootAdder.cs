/*
 * Supplies an extra list of loot entries that counts only while its GameObject is active in the
 * hierarchy.
 */
using System.Reflection;
 using System.Collections.Generic;
 using Sirenix.Utilities;
 using UnityEngine;
 
 namespace Gameplay.Loot
 {
     public class DynamicLootAdder : MonoBehaviour
     {
         [SerializeField]
         public List<LootTableEntry> lootToAdd = new();
         
         [Obfuscation(Exclude = true)]
         public List<LootTableEntry> GetLoot()
         {
             // Returns null, not an empty list, when the object is inactive, so callers must check
             // for null.
             return gameObject.activeInHierarchy ? lootToAdd : null;
         }

         [Obfuscation(Exclude = true)]
         public override string ToString()
         {
             return lootToAdd.Count <= 0 ? string.Empty : $"DynamicLootAdder: {lootToAdd.JoinToString()}";
         }
     }
 }
