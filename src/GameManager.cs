/*
 * Button handlers for the pause panel. PauseControl switches between timeScale 1 with the panel
 * hidden and timeScale 0 with it shown. Restart and MainMenu load a scene and set timeScale back
 * to 1, because timeScale carries over into the new scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject panelPause;
    public void PauseControl()
    {
        if (Time.timeScale == 1)
        {
            panelPause.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
            panelPause.SetActive(false);
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
    }

    public void MainMenu()
    {
        Application.LoadLevel(0);
        Time.timeScale = 1;
        panelPause.SetActive(false);
    }
}
