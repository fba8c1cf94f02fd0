/*
 * Shows the static hitungDarah on this object's Text every frame; Player writes the value, and
 * Start resets it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Darah : MonoBehaviour
{
    public static int hitungDarah;
    Text hitungDarahText;

    void Start()
    {
        hitungDarah = 0;
        hitungDarahText = GetComponent<Text>();
    }

    void Update()
    {
        hitungDarahText.text = hitungDarah.ToString();
    }
}
