/*
 * Adds its item to GC.inventory and removes itself when a Player-tagged collider enters its
 * trigger.
 */
using UnityEngine;

public class ItemBehavior : MonoBehaviour
{
    public Item item;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GC.inventory.AddItem(item);
            Destroy(gameObject);
        }
    }
}
