/*
 * Tracks whether the collect button is held by copying pointer down and up into
 * UIManager.uiM.collectPress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CollectItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {

        UIManager.uiM.collectPress = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        UIManager.uiM.collectPress = false;
    }
    /// <summary>
    /// Clears the flag if the button is hidden mid-press, since a disabled object receives no
    /// pointer-up event to reset it.
    /// </summary>
    private void OnDisable()
    {
        UIManager.uiM.collectPress = false;
    }

}
