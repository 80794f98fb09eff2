/*
 * Drives a three-slot cipher panel that stops player movement while it is enabled. checkCipher
 * reads the item in each slot, and only the right sequence opens the tagged door, sets door4 and
 * door5, zeroes the three code fields and shows a line of dialog.
 */
using UnityEngine;

public class DoorCipher : MonoBehaviour
{
    public GameObject Image1;
    public GameObject Image2;
    public GameObject Image3;
    private void OnDisable()
    {
        GameManager.gm.playerMove = true;
    }
    private void OnEnable()
    {
        GameManager.gm.playerMove = false;
    }
    public bool checkCipher()
    {
        // GetComponentInChildren also searches each image itself; if any of the three has no Slot,
        // the method returns false.
        Slot slot1 = Image1.GetComponentInChildren<Slot>();
        Slot slot2 = Image2.GetComponentInChildren<Slot>();
        Slot slot3 = Image3.GetComponentInChildren<Slot>();
        if (slot1 != null && slot2 != null && slot3 != null)
        {
            int index1 = slot1.item.itemID;
            int index2 = slot2.item.itemID;
            int index3 = slot3.item.itemID;
            // Only item IDs 5, 6 and 7 in exactly this order open the door, so 6, 5, 7 returns
            // false.
            if (index1 == 5 && index2 == 6 && index3 == 7)
            {
                // FindWithTag returns one active object tagged CipherDoor, and that object must
                // carry a DoorManager.
                GameObject.FindWithTag("CipherDoor").GetComponent<DoorManager>().OpenDoor();
                DataManager.dm.door4 = true;
                DataManager.dm.door5 = true;
                DataManager.dm.code1 = 0;
                DataManager.dm.code2 = 0;
                DataManager.dm.code3 = 0;
                UIManager.ShowDialog("没错!我做了一件正确的事儿");
                return true;
            }
        }
        return false;
    }

}
