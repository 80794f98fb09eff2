/*
 * Restores GameManager.gm.playerMoveDialog to true whenever the item shower is disabled.
 */
using UnityEngine;

public class ItemShower : MonoBehaviour
{
    private void OnDisable()
    {
        GameManager.gm.playerMoveDialog = true;

    }
}
