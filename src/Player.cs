/*
 * Controls the player character. Update reads input into velX and handles jumping and animator
 * flags, FixedUpdate applies velX to the Rigidbody2D, and LateUpdate flips localScale.x to face
 * the direction of movement. Health starts at 3 and is copied into Darah.hitungDarah for display.
 * Each trigger named Saw or Enemy1 costs one health point. While health stays above zero, Sakit
 * knocks the player back and stops input from setting horizontal velocity for 0.5 s; once health
 * reaches zero, the active scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    Rigidbody2D rib;
    Animator animat;

    bool facingRight = true;
    float speed = 2;
    float velX;

    int health = 3;

    bool isSakit;
    bool isMati;

    // Start is called before the first frame update
    void Start()
    {
        rib = GetComponent<Rigidbody2D>();
        animat = GetComponent<Animator>();
        Darah.hitungDarah = health;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            speed = 8f;
        }
        else
        {
            speed = 4f;
        }
        // A vertical velocity of exactly zero serves as the grounded check, so a jump is possible
        // only then, and it applies a single fixed force of 350.
        if (Input.GetButtonDown("Jump") && !isMati && rib.velocity.y == 0)
        {
            rib.AddForce(Vector2.up * 350);
        }

        AnimationState();

        if (!isMati)
        {
            velX = Input.GetAxisRaw("Horizontal") * speed;
        }
    }

    private void FixedUpdate()
    {
        Darah.hitungDarah = health;
        if (!isSakit)
        {
            // Skipped while isSakit, so that input velocity does not overwrite the knockback from
            // Sakit.
            rib.velocity = new Vector2(velX, rib.velocity.y);
        }
    }

    private void LateUpdate()
    {
        CheckWhereToFace();
    }

    void CheckWhereToFace()
    {
        Vector3 theScale = transform.localScale;
        if (velX > 0)
        {
            facingRight = true;
        }
        else if (velX < 0)
        {
            facingRight = false;
        }
        if ((facingRight && theScale.x < 0) || (!facingRight && theScale.x > 0))
        {
            theScale.x *= -1;
        }
        transform.localScale = theScale;
    }

    void AnimationState()
    {
        if (velX == 0)
        {
            animat.SetBool("isJalan", false);
            animat.SetBool("isLari", false);
        }

        if (rib.velocity.y == 0)
        {
            animat.SetBool("isLompat", false);
            animat.SetBool("isJatuh", false);
        }
        // These exact comparisons work because speed is 4 or 8 and GetAxisRaw gives -1, 0 or 1, so
        // |velX| is always 0, 4 or 8.
        if (Mathf.Abs(velX) == 4 && rib.velocity.y == 0)
        {
            animat.SetBool("isJalan", true);
        }

        if (Mathf.Abs(velX) == 8 && rib.velocity.y == 0)
        {
            animat.SetBool("isLari", true);
        }
        else
        {
            animat.SetBool("isLari", false);
        }

        if (rib.velocity.y > 0)
        {
            animat.SetBool("isLompat", true);
        }

        if (rib.velocity.y < 0)
        {
            animat.SetBool("isLompat", false);
            animat.SetBool("isJatuh", true);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Equals("Saw") || col.gameObject.name.Equals("Enemy1"))
        {
            health--;
            Darah.hitungDarah = health;
        }

        // Health has already been decremented above, so the third hit leaves 0 and goes to the
        // reload branch.
        if ((col.gameObject.name.Equals("Saw") && health > 0) || (col.gameObject.name.Equals("Enemy1") && health > 0))
        {
            animat.SetTrigger("isSakit");
            StartCoroutine("Sakit");
        }
        else if (health <= 0)
        {
            velX = 0;
            isMati = true;
            animat.SetTrigger("isMati");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    IEnumerator Sakit()
    {
        isSakit = true;
        rib.velocity = Vector2.zero;

        // The knockback pushes away from the facing direction: facing right gives (-150, 150).
        if (facingRight)
        {
            rib.AddForce(new Vector2(-150, 150));
        }
        else
        {
            rib.AddForce(new Vector2(150, 150));
        }

        yield return new WaitForSeconds(0.5f);

        isSakit = false;
        animat.SetBool("isDiam", true);
    }
}
