// Stand-in for the Opsive items and inventory (Opsive.UltimateCharacterController.Items, .Inventory): items that keep their equipped state and an inventory that keeps counts.
namespace Opsive.UltimateCharacterController.Items
{
    using Opsive.Shared.Events;
    using Opsive.Shared.Inventory;
    using Opsive.Shared.StateSystem;
    using UnityEngine;

    /// <summary>
    /// An item the character holds. Equip and unequip set its state and send the item events.
    /// </summary>
    public class CharacterItem : StateBehavior
    {
        [SerializeField] protected int m_SlotID;

        protected GameObject m_Character;
        protected bool m_IsEquipped;

        public int SlotID { get => m_SlotID; set => m_SlotID = value; }
        public bool IsEquipped => m_IsEquipped;
        public GameObject Character => m_Character;
        public IItemIdentifier ItemIdentifier { get; set; }
        public ItemDefinitionBase ItemDefinition { get; set; }
        /// <summary>The item's object in the scene: the item's own GameObject.</summary>
        public GameObject InstantiatedGameObject => gameObject;

        public override void Awake()
        {
            base.Awake();
            var locomotion = GetComponentInParent<Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion>();
            m_Character = locomotion != null ? locomotion.gameObject : gameObject;
        }

        public virtual void Equip(bool immediateEquip)
        {
            m_IsEquipped = true;
            EventHandler.ExecuteEvent(m_Character, "OnItemEquip", this, m_SlotID);
        }

        public virtual void Unequip()
        {
            m_IsEquipped = false;
            EventHandler.ExecuteEvent(m_Character, "OnItemUnequip", this, m_SlotID);
        }

        public virtual void Drop(bool forceDrop)
        {
            Unequip();
        }
    }

    /// <summary>
    /// The older name of the character item.
    /// </summary>
    public class Item : CharacterItem
    {
    }
}

namespace Opsive.UltimateCharacterController.Items.Actions
{
    using Opsive.Shared.StateSystem;

    /// <summary>
    /// Something an item does (use, reload...).
    /// </summary>
    public class ItemAction : StateBehavior
    {
        public CharacterItem CharacterItem => GetComponent<CharacterItem>();
    }

    /// <summary>
    /// An action that is used (fired, swung...).
    /// </summary>
    public class UsableAction : ItemAction
    {
        public virtual bool CanUseItem() { return true; }
        public virtual void UseItem() { }
    }

    /// <summary>
    /// The older name of the usable action.
    /// </summary>
    public class UsableItem : UsableAction
    {
    }

    /// <summary>
    /// A weapon that fires projectiles or hitscans.
    /// </summary>
    public class ShootableWeapon : UsableItem
    {
        public float ClipRemaining { get; set; }
    }
}

namespace Opsive.UltimateCharacterController.Items.Actions.Impact
{
    using UnityEngine;

    /// <summary>
    /// What an impact hit.
    /// </summary>
    public class ImpactCollisionData
    {
        public Vector3 ImpactPosition { get; set; }
        public Vector3 ImpactDirection { get; set; }
        public float ImpactStrength { get; set; }
        public Collider ImpactCollider { get; set; }
        public GameObject ImpactGameObject { get; set; }
        public GameObject SourceOwner { get; set; }
    }

    /// <summary>
    /// Something that happens on impact.
    /// </summary>
    public abstract class ImpactAction
    {
        public virtual void DoImpact(ImpactCollisionData collisionData)
        {
        }
    }
}

namespace Opsive.UltimateCharacterController.Inventory
{
    using System.Collections.Generic;
    using Opsive.Shared.Inventory;
    using Opsive.UltimateCharacterController.Items;
    using UnityEngine;

    /// <summary>
    /// The items a character carries, with their amounts.
    /// </summary>
    public class InventoryBase : MonoBehaviour
    {
        private readonly Dictionary<IItemIdentifier, int> m_Amounts = new Dictionary<IItemIdentifier, int>();
        private readonly List<CharacterItem> m_Items = new List<CharacterItem>();

        public IReadOnlyList<CharacterItem> Items => m_Items;

        public virtual int GetItemIdentifierAmount(IItemIdentifier itemIdentifier)
        {
            return itemIdentifier != null && m_Amounts.TryGetValue(itemIdentifier, out var amount) ? amount : 0;
        }

        public virtual int AddItemIdentifierAmount(IItemIdentifier itemIdentifier, int amount)
        {
            if (itemIdentifier == null)
            {
                return 0;
            }
            m_Amounts[itemIdentifier] = GetItemIdentifierAmount(itemIdentifier) + amount;
            return amount;
        }

        public virtual int RemoveItemIdentifierAmount(IItemIdentifier itemIdentifier, int amount)
        {
            var removed = System.Math.Min(amount, GetItemIdentifierAmount(itemIdentifier));
            if (removed > 0)
            {
                m_Amounts[itemIdentifier] -= removed;
            }
            return removed;
        }

        public virtual void AddCharacterItem(CharacterItem item)
        {
            if (item != null && !m_Items.Contains(item))
            {
                m_Items.Add(item);
            }
        }

        public virtual bool RemoveCharacterItem(CharacterItem item)
        {
            return m_Items.Remove(item);
        }

        public CharacterItem GetActiveCharacterItem(int slotID)
        {
            foreach (var item in m_Items)
            {
                if (item.SlotID == slotID && item.IsEquipped)
                {
                    return item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The character's inventory.
    /// </summary>
    public class Inventory : InventoryBase
    {
    }
}

namespace Opsive.UltimateCharacterController.Inventory.Items
{
    using Opsive.Shared.Inventory;

    /// <summary>
    /// An item type of the inventory.
    /// </summary>
    public class ItemType : ItemDefinitionBase
    {
    }
}
