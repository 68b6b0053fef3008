/*
 * Bridges CarryableFactoryLogic to a Photon room: clients send print and recycle requests by RPC
 * to the master client, which alone runs the factory processes. Printing first prepares the item
 * locally. It moves ingredient carryables out of a fresh inventory bundle into the
 * FabricatorTerminal and settles player item ownership, then asks the master to print by guid. The
 * master records what is printing in room custom properties, and every client mirrors those
 * properties into its own fields. The component registers for Photon callbacks while enabled so
 * the room-property handler runs.
 */
using System.Linq;
using Code.Utilities;
using Photon.Pun;
using Photon.Realtime;
using Gameplay;
using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using ExitGames.Client.Photon;
using Newtonsoft.Json.Linq;
using Opsive.Shared.Game;
using UI.Fabricator;
using UI.LoadoutTerminal;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Gameplay.Factory
{
    public partial class CarryableFactoryLogicPUN : MonoBehaviourPun, IPunObservable, IInRoomCallbacks
    {
        [SerializeField]
        public FabricatorTerminal fabricator;

        /// <summary>
        /// Set in Awake from the sibling component. CarryableFactoryAnimationController reads it
        /// from here.
        /// </summary>
        public CarryableFactoryLogic _factoryLogic;
        /// <summary>
        /// Holds the guid of the current print as the int array that the RPC and room properties
        /// carry. OnRoomPropertiesUpdate mirrors it on every client.
        /// </summary>
        public int[] currentlyPrintingObjectId;
        public string currentlyPrintingObjectExtraData;
        public int currentlyRecyclingObjectAlloyAmount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // Takes the first FabricatorTerminal found in the scene, not one tied to this object.
            fabricator = FindObjectOfType<FabricatorTerminal>();
            _factoryLogic = GetComponent<CarryableFactoryLogic>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Registration makes Photon call the IInRoomCallbacks methods below. OnDisable removes
            // it, so a disabled factory receives none.
            PhotonNetwork.AddCallbackTarget(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            // Only the master runs prints, so only the master cleans up a print still in flight.
            if (!PhotonNetwork.IsMasterClient) return;
            if (_factoryLogic.PrintState != CarryableFactoryProcessState.Idle)
            {
                // Destroy unused blank
                var blank = _factoryLogic.PrintSocket.Payload;
                if (blank != null)
                    Destroy(blank.gameObject);
                _factoryLogic.ObjectToPrint = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryStartRecycle(int alloyAmount)
        {
            // The request goes to the master even when the caller is the master, and the master
            // then starts a recycle of alloyAmount.
            photonView.RPC("TryStartRecycleInternal", RpcTarget.MasterClient, alloyAmount);
        }

        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryStartRecycleInternal(int alloyAmount)
        {
            _factoryLogic.Recycle(alloyAmount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryStartPrint(PurchasableItem item, int alloyCost)
        {
            // The item is marked autoCraftable as soon as an ingredient whose data name contains
            // Manilium is found while the player owns every ingredient. The loop stops at that
            // point.
            foreach (var ingredient in item.ingredients)
            {
                // If the item is a Manilium Cell and the player has all ingredients, the recipe can be printed automatically.
                if (ingredient.data.name.Contains("Manilium"))
                {
                    if (OwnershipManager.Instance.PlayerHasAllIngredientsFor(item.data.guid))
                    {
                        item.autoCraftable = true;
                        break;
                    }
                }
            }

            print("Sending Print RPC With: " + item.data.guid + "!");

            fabricator.allowInput = true;
            
            // A new bundle is built from the whole inventory on each call. Only its
            // BundleIngredientSlot sockets are used, and they are gathered here for AutoPrintItem.
            var bundle = InventoryManager.Instance.CreateBundleWithUniqueId(BundleIdentity.All);
            
            var printedItem = item;
            var ingredientSlots = bundle.carryablesSockets.Select(data => data as BundleIngredientSlot)
                .Where(data => data != null)
                .ToList();

            foreach (var carryable  in bundle.carryablesSockets)
            {
                // Sockets that are not ingredient slots, and slots with no carryable, are logged
                // and skipped.
                if (carryable is not BundleIngredientSlot slot)
                {
                    this.LogWarning("[Bundle] Cannot Get Bundle Ingredient Slot from: " + carryable.name);
                    continue;
                }
                
                var cobj = slot.CarryableObject;
                if (cobj == null)
                {
                    this.LogWarning("[Bundle] No Carryable Found in socket: " + carryable.name);
                    continue;
                }
                
                // When the carried transform has a CarryableObject, it is dropped from the bundle
                // and given a PreventBundleInsertionWhenInventoryDropping component if it lacks
                // one. It is then attached, and the printed item's ownership under this slot name
                // is removed and added again.
                if(cobj.carriedTransform.gameObject.TryGetComponent(out CarryableObject carryableObject))
                {
                    bundle.InventoryDrop(carryableObject.carriedTransform.gameObject, false);
                    carryableObject.carriedTransform
                        .gameObject.SetIfNeededComponent(out PreventBundleInsertionWhenInventoryDropping _);
                    carryableObject.carriedTransform.gameObject
                        .Attach();
                    if (OwnershipManager.Instance.TryRemovePlayerItem(printedItem.data.guid, slot.SlotInfo.Name))
                    {
                        print("Removed Item from player! " + printedItem.data.guid + " from " + slot.SlotInfo.Name);
                    }

                    if (printedItem is not { autoCraftable: true })
                    {
                        if (OwnershipManager.Instance.TryAddPlayerItem(printedItem.data.guid, slot.SlotInfo.Name))
                        {
                            print("Added Item to Locked Inventory! " + printedItem.data.guid + " to " + slot.SlotInfo.Name);
                        }
                    }
                    else
                    {
                        if (OwnershipManager.Instance.TryAddPlayerItem(printedItem.data.guid, slot.SlotInfo.Name))
                        {
                            print("Added Item to Locked Inventory! " + printedItem.data.guid + " to " + slot.SlotInfo.Name);
                        }
                    }
                }
                Debug.LogWarning("[Factory] Socketing " + cobj.name + " into " + carryable.name + " on input!", cobj.gameObject);
                // This runs for each usable slot, so the terminal is fed one carryable per
                // ingredient slot.
                fabricator.AutoPrintItem(cobj, ingredientSlots);
                cobj.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Default"));
                
                // The payment is the first ingredient socket whose carryable name contains alloy,
                // matched case-insensitively. A socket with no carryable counts as no match.
                var payment = fabricator.terminal.carryablesSockets.Where(data => data is IFactoryIngredientSocket)
                    .Select(data => data as IFactoryIngredientSocket)
                    .FirstOrDefault(data => data.CarryableObject?.name.ToLower().Contains("alloy") ?? false);
                
                // Returning here leaves the whole method, so no print RPC is sent.
                if (payment == null)
                {
                    Debug.LogError("[Factory] Missing Payment Ingredient Source");
                    return;
                }
                
                // Hides the alloy carryable, zeroes the displayed payment and empties every input
                // socket. It then destroys any carryables still held by their bundle sockets.
                payment.Carryable.Carriable.carriedTransform.gameObject.SetActive(false);

                fabricator.UpdatePayment(0);
                
                foreach (var ingredient in fabricator.terminal.InputSockets) {
                    ingredient.InsertImmediate(null);  // Clear all ingredient
                }
                
                // Clear all inputs
                
                fabricator.terminal.InputSockets
                    .Select(data => data.BundleSocket)
                    .Where(data => data != null)
                    .SelectMany(data => data.ContainedCarryableObjects)
                    .ToList().ForEach(data => data.Destroy());
            }

            // This is reached only when no loop pass returned. The extra data sent is always
            // empty, so the master passes null extra data to Print.
            photonView.RPC(nameof(TryStartPrintInternal), RpcTarget.MasterClient, item.data.guid.GetAsArray(), string.Empty);
        }

        /// <summary>
        /// The master prints the object the scene knows by that id, at the alloy its craft rules
        /// ask, and tells the room what is printing.
        /// </summary>
        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryStartPrintInternal(int[] objectId, string extraData)
        {
            var guid = GUIDUnion.FromArray(objectId);
            var objectInfo = UnityEngine.SceneManagement.SceneManager.GetActiveScene().FindObject(guid);
            var toPrint = objectInfo != null ? objectInfo.GetComponent<CarryableObject>() : null;
            // A guid the active scene cannot resolve, or an object with no CarryableObject, ends
            // the request before any room property changes.
            if (toPrint == null)
            {
                this.LogWarning("[Factory] Nothing to print for " + guid);
                return;
            }

            currentlyPrintingObjectId = objectId;
            currentlyPrintingObjectExtraData = extraData;
            // Without a current room the properties are skipped, yet the local fields and the
            // print still go ahead.
            PhotonNetwork.CurrentRoom?.SetCustomProperties(new Hashtable
            {
                { "currentlyPrintingObjectId", objectId },
                { "currentlyPrintingObjectExtraData", extraData },
            });
            // The alloy cost comes from the item's craft rules, not from the requester.
            var cost = ItemRevealer.GetOrCreateItemCraftRules(guid).Creation.Amount;
            _factoryLogic.Print(toPrint, cost, string.IsNullOrEmpty(extraData) ? null : JObject.Parse(extraData));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PurchasableItem FabricatorCraftInfo(GUIDUnion printTargetContainerGuid)
        {
            // Returns the fetched item after setting its recommended level to 1 and its
            // description to a localization key.
            var item = PurchasableItem.GetNonFabricatorItem(printTargetContainerGuid);
            item.recommendedLevel = 1;

            item.data.description = "PRINT_TO_FABRICATE_OBJECT_NAME";
            
            return item;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
            // Each key is copied only when present, so an update touching one key leaves the other
            // field unchanged. The casts expect the types TryStartPrintInternal writes.
            if (propertiesThatChanged.ContainsKey("currentlyPrintingObjectId"))
                currentlyPrintingObjectId = (int[]) propertiesThatChanged["currentlyPrintingObjectId"];
            if (propertiesThatChanged.ContainsKey("currentlyPrintingObjectExtraData"))
                currentlyPrintingObjectExtraData = (string) propertiesThatChanged["currentlyPrintingObjectExtraData"];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
            // This only logs the WaitingForPrint value, and the cast expects an int array.
            if (changedProps.TryGetValue(RoomPlayerPropertiesKeys.WaitingForPrint, out var waitingForPrintData))
            {
                var printingData = (int[]) waitingForPrintData;
                print(
                    $"OnPlayerPropertiesUpdate Triggered bcuz of {RoomPlayerPropertiesKeys.WaitingForPrint} with {printingData}");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMasterClientSwitched(Player newMasterClient) { }
    }
}
