using UnityEngine;

public class GameOverButton : MonoBehaviour
{
    public void Restart()
    {
        UIManager.CloseGameOverPanel();
        Destroy(GameManager.gm.gameObject);
        Destroy(PostManager.pm.gameObject);
        Destroy(LightManager.lm.gameObject);
        DataManager.LoadGame();
    }


}
