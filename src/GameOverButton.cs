/*
 * Restart hides the game-over and progress UI, destroys the GameManager, PostManager and
 * LightManager objects, then reloads through DataManager.LoadGame, leaving the DataManager object
 * in place.
 */
using UnityEngine;

public class GameOverButton : MonoBehaviour
{
    public void Restart()
    {
        UIManager.CloseGameOverPanel();
        UIManager.ClosePrograss();
        Destroy(GameManager.gm.gameObject);
        Destroy(PostManager.pm.gameObject);
        Destroy(LightManager.lm.gameObject);
        DataManager.LoadGame();
    }


}
