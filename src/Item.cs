using UnityEngine;

/// <summary>
/// An item in the inventory: matched by uid, shown by its image and description.
/// </summary>
public class Item
{
    public string name;
    public string description;
    public string uid;
    public Texture2D inventoryImage;

    public Item(string name, string description, string uid, Texture2D inventoryImage)
    {
        this.name = name;
        this.description = description;
        this.uid = uid;
        this.inventoryImage = inventoryImage;
    }
}
