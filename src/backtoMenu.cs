/*
 * Button handler that logs a message and loads build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class backtoMenu : MonoBehaviour
{
    public void BackMenu()
    {
        Debug.Log("Back to Menu");
        Application.LoadLevel(0);
    }
}
