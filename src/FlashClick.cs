/*
 * Toggles the player's flashlight on pointer down, and keeps UIManager.uiM.flashPress true until
 * the pointer is released or the button is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FlashClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        UIManager.uiM.flashPress = true;
        // The toggle fires on press, not release, and needs a FlashLight component on
        // GameManager.player.
        GameManager.player.GetComponent<FlashLight>().SwitchFlash();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        UIManager.uiM.flashPress = false;
    }
    private void OnDisable()
    {
        UIManager.uiM.flashPress = false;
    }
}
