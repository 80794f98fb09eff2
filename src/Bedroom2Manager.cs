/*
 * Rebuilds the second bedroom from saved state when the scene starts. Start spawns the battery,
 * doll and creed5 props into their slots when their conditions hold. It restores the placed jewel
 * both in the world and in the inventory UI, activates the secret door, and shifts the bookshelf
 * aside. The jewel steps and the bookshelf shift both depend on jewelIn being 1, so they happen
 * together.
 */
using UnityEngine;

public class Bedroom2Manager : MonoBehaviour
{
    public GameObject batteryPrefab;    //电池
    public GameObject batterySlot;      //电池生成位置
    public GameObject Doll1Slot;        //玩偶1生成位置
    public GameObject Doll1Prefab;      //玩偶1
    public GameObject jewelSlot;        //蓝宝石生成位置
    public GameObject jewelPrefab;      //蓝宝石
    public GameObject jewelSlotUI;      //背包里的蓝宝石
    public GameObject jewelPrefabUI;    //蓝宝石UI
    public GameObject creed5Slot;       //creed5生成位置
    public GameObject creed5prefab;     //creed5
    public GameObject bookShelf;        //书架
    public GameObject secretDoor0;      //暗门
    private void Start()
    {
        CreateBattery();
        CreateJewelEvent();
        BookShelfPos();
    }
    private void CreateBattery()
    {
        // The battery spawns only when none is held and batteryBuild allows it.
        if (DataManager.dm.batteryNum == 0 && DataManager.dm.batteryBuild)
        {
            GameObject g = Instantiate(batteryPrefab);
            g.transform.SetParent(batterySlot.transform);
            g.transform.localPosition = Vector3.zero;
        }
        // The doll appears only at night, while diary1Build is 0 and diary0Num is exactly 1.
        if (DataManager.dm.diary1Build == 0 && !GameManager.gm.isDay && DataManager.dm.diary0Num == 1)
        {
            GameObject g = Instantiate(Doll1Prefab);
            g.transform.SetParent(Doll1Slot.transform);
            g.transform.localPosition = Vector3.zero;
        }
        if (DataManager.dm.creed5Read == 0)
        {
            GameObject g = Instantiate(creed5prefab);
            g.transform.SetParent(creed5Slot.transform);
            g.transform.localPosition = Vector3.zero;
        }
    }
    public void CreateJewelEvent()
    {
        if (DataManager.dm.jewelIn == 1)
        {
            GameObject g = Instantiate(jewelPrefab);
            g.transform.SetParent(jewelSlot.transform);
            g.transform.localPosition = Vector3.zero;
            // SetParent keeps world scale by adjusting local scale, so scale is reset to 1 to
            // match the slot.
            g.transform.localScale = new Vector3(1, 1, 1);
            GameObject t = Instantiate(jewelPrefabUI);
            t.transform.SetParent(jewelSlotUI.transform);
            t.transform.localPosition = Vector3.zero;
            t.transform.localScale = new Vector3(1, 1, 1);
            secretDoor0.SetActive(true);
        }
    }
    /// <summary>
    /// 蓝宝石摆好了把书架位置挪让开暗门
    /// </summary>
    public void BookShelfPos()
    {
        if (DataManager.dm.jewelIn == 1)
        {
            Vector3 pos = bookShelf.transform.position;
            // The offset is added to the current world position, so each call with jewelIn set
            // moves the shelf another 2 units, for example x from 5 to 7.
            bookShelf.transform.position = new Vector3(pos.x + 2, pos.y, pos.z);
        }
    }
}
