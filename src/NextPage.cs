using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the diary page on click and tracks the press in UIManager.uiM.nextPagePress.
/// </summary>
public class NextPage : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        // After the last page it wraps to the first; with three entries, page 2 goes to 0, and
        // otherwise the page advances by one.
        if (DataManager.dm.dirayPage == DataManager.dm.dirayList.Count - 1)
            DataManager.dm.dirayPage = 0;
        else
            DataManager.dm.dirayPage++;
        // Replaces the shower text with the entry at the new index of DataManager.dm.dirayList.
        UIManager.SetItemShowerText(DataManager.dm.dirayList[DataManager.dm.dirayPage]);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        UIManager.uiM.nextPagePress = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        UIManager.uiM.nextPagePress = false;
    }
    private void OnDisable()
    {
        UIManager.uiM.nextPagePress = false;
    }
}
