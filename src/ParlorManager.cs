/*
 * On Start, rebuilds the parlor collectibles from DataManager. CreateKey spawns the kitchen key
 * and bedroom key while their counters are 0 and their door flags are false, and spawns the creed
 * while creedNum is 0. BuildItem then spawns the code item, the second doll at night once
 * diary1Build is 1, and the tl item at night once diary1Num is nonzero. Each spawn is parented to
 * its slot at local zero.
 */
using UnityEngine;
public class ParlorManager : MonoBehaviour
{
    [Header("存储数据用到的预制件")]
    public GameObject kitchenKeyPrefab;
    public GameObject kitchenKeySlot;
    public GameObject code1Prefab;
    public GameObject code1Slot;
    public GameObject Doll2Prefab;
    public GameObject Doll2Slot;
    public GameObject key2Prefab;
    public GameObject key2Slot;
    public GameObject creedPrefab;
    public GameObject creedSlot;
    public GameObject tl_1Slot;
    public GameObject tl_Prefab;

    [Header("场景游戏对象")]
    public GameObject _Player;
    private void Awake()
    {
    }
    private void Start()
    {
        CreateKey();
        BuildItem();
    }
    void CreateKey()
    {
        // Both conditions must hold: a set door flag keeps the key away even when kitchenNum is 0.
        if (DataManager.dm.kitchenNum == 0 && !DataManager.dm.door0)
        {
            var key = Instantiate(kitchenKeyPrefab);
            key.transform.SetParent(kitchenKeySlot.transform);
            key.transform.localPosition = Vector3.zero;
        }
        if (DataManager.dm.bedRoom1Key == 0 && !DataManager.dm.door2)
        {
            var key = Instantiate(key2Prefab);
            key.transform.SetParent(key2Slot.transform);
            key.transform.localPosition = Vector3.zero;
        }
        // No door condition here; creedNum alone decides.
        if(DataManager.dm.creedNum==0)
        {
            var creed = Instantiate(creedPrefab);
            creed.transform.SetParent(creedSlot.transform);
            creed.transform.localPosition = Vector3.zero;
        }
    }
    void BuildItem()
    {
        if (DataManager.dm.code1Build == 0)
        {
            var code = Instantiate(code1Prefab);
            code.transform.SetParent(code1Slot.transform);
            code.transform.localPosition = Vector3.zero;
        }
        // Together with the inner check, the second doll needs night, diary2Build 0 and
        // diary1Build 1.
        if (DataManager.dm.diary2Build == 0 &&
            GameManager.gm.isDay == false)
        {
            if (DataManager.dm.diary1Build == 1)
            {
                var doll = Instantiate(Doll2Prefab);
                doll.transform.SetParent(Doll2Slot.transform);
                doll.transform.localPosition = Vector3.zero;
            }
        }
        // Unlike the kitchen's tl items, this one also requires night.
        if (DataManager.dm.diary1Num != 0 &&
            GameManager.gm.isDay == false &&
            DataManager.dm.tl_1 == 0)
        {
            var tl = Instantiate(tl_Prefab);
            tl.transform.SetParent(tl_1Slot.transform);
            tl.transform.localPosition = Vector3.zero;
        }
    }
}
