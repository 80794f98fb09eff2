/*
 * On Start, spawns the kitchen collectibles into their slot objects, each only when its
 * DataManager flag is still 0 and its extra conditions hold. The code item needs nothing more, and
 * the dolls need night and, for the third, an earlier diary flag. The huoChai item needs the jewel
 * placed, and the two tl items need diary1Num to be nonzero.
 */
using UnityEngine;

public class KitchenManager : MonoBehaviour
{
    public GameObject code2Slot;
    public GameObject code2Prefab;
    public GameObject dollSlot;
    public GameObject dollPrefab;
    public GameObject doll3Slot;
    public GameObject doll3Prefab;
    public GameObject huoChaiSlot;
    public GameObject huoChaiPrefab;
    public GameObject tl_2Slot;
    public GameObject tl_2Prefab;
    public GameObject tl_3Slot;
    public GameObject tl_3Prefab;
    private void Start()
    {
        BuildCode();
    }
    void BuildCode()
    {
        // Each prefab is parented to its slot and placed at local zero, so the slot's transform
        // decides where it appears.
        if (DataManager.dm.code2Build == 0)
        {
            var code = Instantiate(code2Prefab);
            code.transform.SetParent(code2Slot.transform);
            code.transform.localPosition = Vector3.zero;
        }
        if (DataManager.dm.diary0Build == 0 &&
            GameManager.gm.isDay == false)
        {
            var doll = Instantiate(dollPrefab);
            doll.transform.SetParent(dollSlot.transform);
            doll.transform.localPosition = Vector3.zero;
        }
        // The third doll also needs diary2Build to be 1; CheckDiary in GameManager can reset
        // diary3Build to 0 so it spawns again.
        if (DataManager.dm.diary3Build == 0 &&
            GameManager.gm.isDay == false &&
            DataManager.dm.diary2Build == 1)
        {
            var doll = Instantiate(doll3Prefab);
            doll.transform.SetParent(doll3Slot.transform);
            doll.transform.localPosition = Vector3.zero;
        }
        // BlueJewelSlot.OpenBookShelf sets jewelIn to 1, which enables this spawn on the next
        // kitchen Start.
        if (DataManager.dm.jewelIn == 1 && DataManager.dm.huoChai == 0)
        {
            var huoChai = Instantiate(huoChaiPrefab);
            huoChai.transform.SetParent(huoChaiSlot.transform);
            huoChai.transform.localPosition = Vector3.zero;
        }
        if (DataManager.dm.diary1Num != 0 && DataManager.dm.tl_2 == 0)
        {
            var tl = Instantiate(tl_2Prefab);
            tl.transform.SetParent(tl_2Slot.transform);
            tl.transform.localPosition = Vector3.zero;
        }
        if (DataManager.dm.diary1Num != 0 && DataManager.dm.tl_3 == 0)
        {
            var tl = Instantiate(tl_3Prefab);
            tl.transform.SetParent(tl_3Slot.transform);
            tl.transform.localPosition = Vector3.zero;
        }
    }
}
