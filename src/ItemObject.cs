/*
 * A networked item that clones its definition on spawn and routes pickup, drop and interact
 * requests from any client through the server, which relays them to every client. Each client then
 * runs the definition's hook and updates its own local state. While the item is in hand, every
 * LateUpdate copies the hand transform's pose onto it. The holder's own client uses the
 * first-person hand; other clients use the third-person hand.
 */
using Unity.Netcode;
using UnityEngine;

public class ItemObject : NetworkBehaviour
{
    public ItemData itemData;
    [HideInInspector] public ItemObjectState itemObjectState;

    public enum ItemObjectState
    {
        InWorld,
        InHand
    }

    public override void OnNetworkSpawn()
    {
        // Cloning gives each item its own copy, so the cached Animator and other per-item fields
        // are not shared through the asset.
        itemData = Instantiate(itemData);
        itemData.OnInitialize(this);
    }

    #region Pickup
    private Transform handTransform;

    public void Pickup(NetworkObject playerNetworkObject)
    {
        PickupServerRpc(playerNetworkObject);
    }

    [ServerRpc(RequireOwnership = false)]
    public void PickupServerRpc(NetworkObjectReference playerNetworkObjectReference)
    {
        if (itemObjectState == ItemObjectState.InHand)
            return;

        PickupClientRpc(playerNetworkObjectReference);
    }

    [ClientRpc]
    public void PickupClientRpc(NetworkObjectReference playerNetworkObjectReference)
    {
        if (playerNetworkObjectReference.TryGet(out NetworkObject playerNetworkObject))
        {
            // IsOwner is evaluated on each receiving client, so only the picking player's own
            // client follows the first-person hand.
            if (playerNetworkObject.IsOwner)
            {
                handTransform = playerNetworkObject.GetComponent<PlayerInventory>().firstPersonHandTransform;
            }
            else
            {
                handTransform = playerNetworkObject.GetComponent<PlayerInventory>().thirdPersonHandTransform;
            }
        }

        itemData.OnPickup();
        itemObjectState = ItemObjectState.InHand;
    }
    #endregion

    #region Drop
    public void Drop()
    {
        DropServerRpc();
    }

    [ServerRpc(RequireOwnership = false)]
    public void DropServerRpc()
    {
        DropClientRpc();
    }

    [ClientRpc]
    public void DropClientRpc()
    {
        itemData.OnDrop();
        itemObjectState = ItemObjectState.InWorld;
        handTransform = null;
    }
    #endregion

    #region Update
    private void LateUpdate()
    {
        if (itemObjectState != ItemObjectState.InHand)
            return;

        // Covers the case where the player reference did not resolve and no hand was set.
        if (handTransform == null)
            return;

        UpdateInHandPosition();
    }

    private void UpdateInHandPosition()
    {
        transform.position = handTransform.position;
        transform.rotation = handTransform.rotation;
    }
    #endregion

    #region Interact
    public void Interact()
    {
        InteractServerRpc();
    }

    [ServerRpc(RequireOwnership = false)]
    public void InteractServerRpc()
    {
        InteractClientRpc();
    }

    [ClientRpc]
    public void InteractClientRpc()
    {
        itemData.OnInteract();
    }
    #endregion
}
