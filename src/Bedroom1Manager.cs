/*
 * On scene start, places the code3 and diary prefabs at their slot objects only while the matching
 * DataManager counters are still zero, so the room follows saved progress.
 */
using UnityEngine;

public class Bedroom1Manager : MonoBehaviour
{
    public GameObject code3Prefab;
    public GameObject code3Slot;

    public GameObject dirayPrefab;
    public GameObject diraySlot;
    private void Start()
    {
        BuildPrefabs();
    }
    private void BuildPrefabs()
    {
        if (DataManager.dm.code3Build == 0)
        {
            GameObject g = Instantiate(code3Prefab);
            g.transform.SetParent(code3Slot.transform);
            g.transform.localPosition = Vector3.zero;
        }
        if (DataManager.dm.dirayNum == 0)
        {
            GameObject g = Instantiate(dirayPrefab);
            g.transform.SetParent(diraySlot.transform);
            g.transform.localPosition = Vector3.zero;
        }
    }
}
