/*
 * Owner-only keyboard input for one held item: E raycasts from the main camera for an item within
 * range, G drops the held item, and F interacts with it. The actual state changes go through
 * ItemObject's server and client RPCs. This component only tracks which item it believes it holds,
 * and it sets or clears that reference immediately rather than waiting for the network round trip.
 */
using Unity.Netcode;
using UnityEngine;

public class PlayerInventory : NetworkBehaviour
{
    [SerializeField] private LayerMask itemLayerMask;
    [SerializeField] private float itemPickupRange;

    public Transform firstPersonHandTransform;
    public Transform thirdPersonHandTransform;

    private ItemObject itemObjectInHand;

    private void Update()
    {
        if (!IsOwner)
            return;

        if (Input.GetKeyDown(KeyCode.E))
        {
            CheckForItemPickup();
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            CheckForItemDrop();
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            CheckForItemInteraction();
        }
    }

    private void CheckForItemPickup()
    {
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out RaycastHit hit, itemPickupRange, itemLayerMask))
        {
            ItemObject itemObjectToAdd = hit.transform.GetComponent<ItemObject>();
            // A pickup happens only with empty hands and when the target's local state is not
            // already InHand.
            if (itemObjectToAdd != null && itemObjectInHand == null && itemObjectToAdd.itemObjectState != ItemObject.ItemObjectState.InHand)
            {
                AddItemObjectToInventory(itemObjectToAdd);
            }
        }
    }

    private void CheckForItemDrop()
    {
        if (itemObjectInHand != null)
        {
            RemoveItemObjectFromInventory(itemObjectInHand);
        }
    }

    private void CheckForItemInteraction()
    {
        if (itemObjectInHand != null)
        {
            InteractWithItemInInventory(itemObjectInHand);
        }
    }

    private void AddItemObjectToInventory(ItemObject itemObjectToAdd)
    {
        itemObjectToAdd.Pickup(GetComponent<NetworkObject>());
        itemObjectInHand = itemObjectToAdd;
    }

    private void RemoveItemObjectFromInventory(ItemObject itemObjectToRemove)
    {
        itemObjectToRemove.Drop();
        itemObjectInHand = null;
    }

    private void InteractWithItemInInventory(ItemObject itemToInteract)
    {
        itemToInteract.Interact();
    }

    public override void OnNetworkDespawn()
    {
        // On despawn, any held item goes through the same drop path as pressing G.
        CheckForItemDrop();
    }
}
