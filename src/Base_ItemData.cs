/*
 * Concrete item definition: caches the child Animator when initialized and fires its DoInteract
 * trigger on interact; pickup and drop do nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ItemData", menuName = "ItemData")]
public class Base_ItemData : ItemData
{
    private Animator animator;

    public override void OnInitialize(ItemObject itemObject)
    {
        animator = itemObject.GetComponentInChildren<Animator>();
    }

    public override void OnPickup()
    {
        
    }

    public override void OnDrop()
    {
        
    }

    public override void OnInteract()
    {
        animator.SetTrigger("DoInteract");
    }
}
