/*
 * Shows the static hitungDiamon on this object's Text every frame; Diamon adds to it, and Start
 * resets it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreDiamon : MonoBehaviour
{
    public static int hitungDiamon;
    Text hitungDiamonText;

    void Start()
    {
        hitungDiamon = 0;
        hitungDiamonText = GetComponent<Text>();
    }

    void Update()
    {
        hitungDiamonText.text = hitungDiamon.ToString();
    }
}
