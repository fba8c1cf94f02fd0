/*
 * Loads build index 5 when the colliding object is named exactly Player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class END : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name.Equals("Player"))
        {
            print("Tamat!");
            Application.LoadLevel(5);
        }
    }
}
