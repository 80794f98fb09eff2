/*
 * Loads the scene at build index 0 whenever BackScene is called, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour
{
    public void BackScene()
    {
        SceneManager.LoadScene(0);

    }
}
