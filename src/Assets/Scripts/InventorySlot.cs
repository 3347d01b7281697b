/*
 * Marks a UI slot by buttonIndex and registers it for pointer-enter events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IPointerEnterHandler
{
    public int buttonIndex;

    public void OnPointerEnter(PointerEventData eventData)
    {
    }
}
