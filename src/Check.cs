/*
 * Tracks whether the check button is held by copying pointer down and up into
 * UIManager.uiM.checkPress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Check : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {

        UIManager.uiM.checkPress = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        UIManager.uiM.checkPress = false;
    }
    /// <summary>
    /// Clears the flag if the button is hidden mid-press, since a disabled object receives no
    /// pointer-up event to reset it.
    /// </summary>
    private void OnDisable()
    {
        UIManager.uiM.checkPress = false;
    }

}
