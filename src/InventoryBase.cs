/*
 * Holds up to 20 items for the first instance to wake, refreshing the UI through the UIBase
 * delegate on the same object after each change.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryBase : MonoBehaviour
{
    #region Singleton

    public static InventoryBase Instance { get; protected set; }

    #endregion

    public List<Item> Items = new List<Item>();
    private readonly int Space = 20;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        } else if (Instance != this)
        {
            Destroy(this);
            Debug.LogWarning("Hello");
        }
    }

    public bool Add(Item item)
    {
        // Default items are never stored yet still report success; false only means the list is
        // full.
        if (!item.IsDefaultItem)
        {
            if (Items.Count >= Space)
                return false;
            Items.Add(item);
            if (GetComponent<UIBase>().UpdateUI != null)
                GetComponent<UIBase>().UpdateUI();
        }

        return true;
    }

    public void Remove(Item item)
    {
        // Removes the first matching entry; an absent item changes nothing, though the UI still
        // refreshes.
        Items.Remove(item);
        if (GetComponent<UIBase>().UpdateUI != null)
            GetComponent<UIBase>().UpdateUI();
    }
}
