/*
 * Menu button handlers. PlayGame loads the scene after the active one in build order, HowPlay
 * loads build index 4, and QuitGame exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGame()
    {
        Debug.Log("Level1");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        Debug.Log("QUIT");
        Application.Quit();
    }

    public void HowPlay()
    {
        Debug.Log("HOW TO PLAY");
        Application.LoadLevel(4);
    }
}
