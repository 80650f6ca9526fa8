/*
 * Abstract asset type for item behaviour hooks, with static helpers that map a definition to its
 * index in ItemDataReference's shared list and back.
 */
using UnityEngine;

public abstract class ItemData : ScriptableObject
{
    public string itemName;

    public abstract void OnInitialize(ItemObject itemObject);

    public abstract void OnPickup();

    public abstract void OnDrop();

    public abstract void OnInteract();

    public static int SerializeItemData(ItemData itemData)
    {
        try
        {
            return ItemDataReference.Instance.items.IndexOf(itemData);
        }
        catch
        {
            return -1;
        }
    }

    public static ItemData DeserializeItemData(int index)
    {
        try
        {
            // A negative or too-large index, or no Instance, throws here and is turned into null.
            return ItemDataReference.Instance.items[index];
        }
        catch
        {
            return null;
        }
    }
}
