/*
 * onBack leaves the current scene by loading the scene named MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class shopManager : MonoBehaviour
{

    public void onBack()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
