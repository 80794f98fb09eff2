/*
 * Keeps the inventory ItemList asset and the slot objects under items in step. Awake registers the
 * first instance as im, which every static method reads. On Start, UpdateItem clears the list,
 * refills it from DataManager counters, then creates one Slot per entry. After that, AddItem and
 * RemoveItem change the list and the slots together. ItemList and Item are shared assets, so
 * counts written to itemHeld and changes to the list land on those assets, not on copies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour
{
    public static ItemManager im;
    public GameObject items;
    public GameObject itemPrefab;
    public ItemList itemList;
    [Header("用于游戏开始时添加物品的物品实例大全")]
    public Item kitchenNum;
    public Item bedRoom1Key;
    public Item bedRoom2Key;
    public Item creedNum;
    public Item batteryNum;
    public Item Code1;
    public Item Code2;
    public Item Code3;
    public Item diray;
    public Item blueJewel;
    public Item huoChai;
    public Item tl_1;
    public Item tl_2;
    public Item tl_3;


    private void Awake()
    {
        if (im != null)
        {
            // Only this component is removed, so the GameObject of a second ItemManager stays in
            // the scene.
            Destroy(this);
            return;
        }
        im = this;
    }
    private void Start()
    {
        UpdateItem();
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="item"></param>
    public static void AddItem(Item item)
    {
        // Contains compares references, so the same asset is never listed twice. A different asset
        // with the same itemID would still be added.
        if (im.itemList.itemList.Contains(item)) return;
        im.itemList.itemList.Add(item);
        im.ShowItem(item);
    }

    /// <summary>
    /// 添加物品到物品栏
    /// </summary>
    /// <param name="item"></param>
    private void ShowItem(Item item)
    {
        // The slot's item must be set before Show, which copies its sprite.
        GameObject g = Instantiate(im.itemPrefab, im.items.transform);
        g.transform.SetParent(im.items.transform);
        Slot s = g.GetComponent<Slot>();
        s.item = item;
        s.Show();
    }

    /// <summary>
    /// 删除物品
    /// </summary>
    /// <param name="id"></param>
    public static void RemoveItem(int id)
    {
        // Matching is by itemID, so list entries and slots with that ID are targeted.
        for (int i = 0; i < im.itemList.itemList.Count; i++)
        {
            if (im.itemList.itemList[i].itemID == id)
            {
                im.itemList.itemList.Remove(im.itemList.itemList[i]);
            }
        }
        for (int i = 0; i < im.items.transform.childCount; i++)
        {
            if (im.items.transform.GetChild(i).GetComponent<Slot>().item.itemID == id)
            {
                Destroy(im.items.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 根据存档数据更新物品栏，把存档里有的物品都加进去
    /// </summary>
    private static void UpdateItem()
    {
        // Clearing first keeps a rebuild from listing items twice. The order of the checks below
        // sets the order of slots in the bar.
        im.itemList.itemList.Clear();
        if (DataManager.dm.kitchenNum != 0)
        {
            im.kitchenNum.itemHeld = DataManager.dm.kitchenNum;
            im.itemList.itemList.Add(im.kitchenNum);
        }
        if (DataManager.dm.bedRoom1Key != 0)
        {
            im.bedRoom1Key.itemHeld = DataManager.dm.bedRoom1Key;
            im.itemList.itemList.Add(im.bedRoom1Key);
        }
        if (DataManager.dm.bedRoom2Key != 0)
        {
            im.bedRoom2Key.itemHeld = DataManager.dm.bedRoom2Key;
            im.itemList.itemList.Add(im.bedRoom2Key);
        }
        if (DataManager.dm.creedNum != 0)
        {
            im.creedNum.itemHeld = DataManager.dm.creedNum;
            im.itemList.itemList.Add(im.creedNum);
        }
        if (DataManager.dm.batteryNum != 0)
        {
            im.batteryNum.itemHeld = DataManager.dm.batteryNum;
            im.itemList.itemList.Add(im.batteryNum);
        }
        if (DataManager.dm.code1 != 0)
        {
            im.Code1.itemHeld = DataManager.dm.code1;
            im.itemList.itemList.Add(im.Code1);
        }
        if (DataManager.dm.code2 != 0)
        {
            im.Code2.itemHeld = DataManager.dm.code2;
            im.itemList.itemList.Add(im.Code2);
        }
        if (DataManager.dm.code3 != 0)
        {
            im.Code3.itemHeld = DataManager.dm.code3;
            im.itemList.itemList.Add(im.Code3);
        }
        // These lines only register diary pages through DataManager; they add no inventory item.
        if (DataManager.dm.diary0Num != 0) DataManager.AppendDiray(8);
        if (DataManager.dm.diary1Num != 0) DataManager.AppendDiray(9);
        if (DataManager.dm.diary2Num != 0) DataManager.AppendDiray(10);
        if (DataManager.dm.diary3Num != 0) DataManager.AppendDiray(11);
        if (DataManager.dm.dirayNum != 0)
        {
            im.diray.itemHeld = DataManager.dm.dirayNum;
            im.itemList.itemList.Add(im.diray);
            DataManager.AppendDiray(12);
        }
        // These items are listed without copying a count into itemHeld.
        if (DataManager.dm.blueJewel != 0) im.itemList.itemList.Add(im.blueJewel);
        if (DataManager.dm.huoChai != 0) im.itemList.itemList.Add(im.huoChai);
        if (DataManager.dm.tl_1 != 0) im.itemList.itemList.Add(im.tl_1);
        if (DataManager.dm.tl_2 != 0) im.itemList.itemList.Add(im.tl_2);
        if (DataManager.dm.tl_3 != 0) im.itemList.itemList.Add(im.tl_3);

        List<Item> il = im.itemList.itemList;
        if (il.Count == 0) return;
        for (int i = 0; i < il.Count; i++)
        {
            // Skips unassigned Item fields. For example, if tl_2 has no asset but its counter is
            // nonzero, a null entry is listed but gets no slot.
            if (il[i] != null)
                im.ShowItem(il[i]);
        }
    }
}
