/*
 * An inventory item with an icon and flags; ConsumeItem asks InventoryBase.Instance to remove this
 * item.
 */
using UnityEngine;

public class Item : ScriptableObject {
    public Sprite icon;
    public bool IsDefaultItem;
    public bool IsConsumable;

    public void ConsumeItem() {
        InventoryBase.Instance.Remove(this);
    }
}
