/*
 * Freezes game time while active by setting Time.timeScale to 0, restores it to 1 on disable, and
 * closes itself on any click on the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PausePanel : MonoBehaviour, IPointerClickHandler
{
    private void OnEnable()
    {
        Time.timeScale = 0;
    }
    private void OnDisable()
    {
        Time.timeScale = 1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}
