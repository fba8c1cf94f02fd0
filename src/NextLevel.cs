/*
 * Loads the next scene in build order when Player collides with this object, but only while
 * ScoreDiamon.hitungDiamon is above zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name.Equals("Player") && ScoreDiamon.hitungDiamon > 0)
        {
            print("Naik Level");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
