/*
 * Stops player movement through GameManager.gm.playerMove for as long as this panel is active.
 */
using UnityEngine;

public class MenuPanel : MonoBehaviour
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
