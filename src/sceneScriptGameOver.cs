/*
 * Button handler that loads the scene named MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class sceneScriptGameOver : MonoBehaviour
{

    public void OnClickMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
