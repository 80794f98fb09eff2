/*
 * Asset holding the items currently in the inventory, shared through ItemManager.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New Item", menuName = "Item/New ItemList")]
public class ItemList : ScriptableObject
{
    /// <summary>
    /// 物品栏里现有物品
    /// </summary>
    public List<Item> itemList = new List<Item>();
}
