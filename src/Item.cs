/*
 * Asset describing one inventory item: the ID used for lookups, name, sprite, held count and
 * description.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Item", menuName = "Item/New Item")]
public class Item : ScriptableObject
{
    /// <summary>
    /// 储存物品的信息
    /// </summary>
    public int itemID;
    public string itemName;
    public Sprite itemImage;
    public int itemHeld;
    [TextArea]
    public string itemInfo;
}
