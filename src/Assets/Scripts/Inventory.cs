/*
 * Keeps a count per item name and the first Item seen for that name, then flattens both into
 * InventoryItem entries for a menu. Items are keyed only by name, so a later Item with the same
 * name raises the count but its image and description are not stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory
{
    public Dictionary<string, int> counts = new Dictionary<string, int>();
    public Dictionary<string, Item> items = new Dictionary<string, Item>();

    public void AddItem(Item item)
    {
        if (counts.ContainsKey(item.name) == true)
        {
            counts[item.name] += 1;
        }
        else
        {
            counts.Add(item.name, 1);
        }
        if (items.ContainsKey(item.name) == false)
        {
            items.Add(item.name, item);
        }
    }

    public InventoryItem[] GetMenu()
    {
        int index = 0;
        // Relies on items holding every key in counts, which AddItem keeps by filling both
        // dictionaries together.
        InventoryItem[] toReturn = new InventoryItem[counts.Count];
        foreach (string key in counts.Keys)
        {
            toReturn[index] = new InventoryItem(items[key].image, counts[key], key, items[key].description);
            index++;
        }
        return toReturn;
    }
}

public class InventoryItem
{
    public Texture image;
    public int number;
    public string name;
    public string description;

    public InventoryItem(Texture image_in, int number_in, string name_in, string description_in)
    {
        image = image_in;
        number = number_in;
        name = name_in;
        description = description_in;
    }
}

[Serializable]
public class Item
{
    public Texture image;
    public string name;
    public string description;
}
