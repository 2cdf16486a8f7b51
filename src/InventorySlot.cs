/*
 * Shows one inventory item's icon in a UI slot and forwards remove and use actions for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour {
    Item item;

    public Image icon;
    public Button RemoveButton;

    public void AddItem(Item newItem) {
        item = newItem;

        icon.sprite = item.icon;
        icon.enabled = true;
        RemoveButton.interactable = true;
    }

    public void ClearSlot() {
        item = null;

        icon.sprite = null;
        icon.enabled = false;
        RemoveButton.interactable = false;
    }

    public void OnRemoveButton() {
        // Removes the item from the first InventoryBase found in the scene.
        FindObjectOfType<InventoryBase>().Remove(item);
    }

    public void UseItem() {
        // Empty slots and non-consumable items ignore use.
        if (item != null && item.IsConsumable) {
            item.ConsumeItem();
        }
    }
}
