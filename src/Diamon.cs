/*
 * When a collider tagged Player touches this object, it destroys itself and adds 10 to
 * ScoreDiamon.hitungDiamon.
 */
using UnityEngine;

public class Diamon : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            print("Diamon diambil");
            Destroy(gameObject);
            ScoreDiamon.hitungDiamon += 10;
        }
    }
}
