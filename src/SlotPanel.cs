/*
 * Freezes player movement while the panel is enabled and releases it when disabled.
 */
using UnityEngine;

public class SlotPanel : MonoBehaviour
{
    private void OnEnable()
    {
        GameManager.gm.playerMove = false;
    }
    private void OnDisable()
    {
        GameManager.gm.playerMove = true;
    }
}
