/*
 * Steps the diary back a page, wrapping from page 0 to the last entry of dirayList, and shows that
 * page through UIManager.SetItemShowerText; while the pointer is down it also sets prePagePress
 * for UIManager.PreClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PrePage : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        if (DataManager.dm.dirayPage == 0)
        {
            DataManager.dm.dirayPage = DataManager.dm.dirayList.Count - 1;
        }
        else
        {
            DataManager.dm.dirayPage--;
        }
        UIManager.SetItemShowerText(DataManager.dm.dirayList[DataManager.dm.dirayPage]);
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        UIManager.uiM.prePagePress = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        UIManager.uiM.prePagePress = false;
    }

    /// <summary>
    /// Clearing the flag here too keeps a press that is cut short by disabling the object from
    /// staying set.
    /// </summary>
    void OnDisable()
    {
        UIManager.uiM.prePagePress = false;

    }
}
