/*
 * MainMenu destroys the four manager singletons and the uim object assigned in the inspector, then
 * loads build index 0.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour
{
    public GameObject gm, uim, pm, lm, dm;

    public void MainMenu()
    {
        Destroy(GameManager.gm.gameObject);
        Destroy(PostManager.pm.gameObject);
        Destroy(LightManager.lm.gameObject);
        Destroy(DataManager.dm.gameObject);
        // Both LoadScene and Destroy take effect later in the frame, so the Destroy(uim) after
        // this call still runs.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Destroy(uim);
    }

}
