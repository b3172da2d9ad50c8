/*
 * Drives the player ship. On start it glides from x -12 to x -3 over three seconds with physics
 * off. After that, each Space press sets an upward velocity while the ship is alive. Leaving the
 * vertical band between -10 and 10, or touching any collider, counts as a crash. A crash plays a
 * sound, spawns an explosion, has LogicScript show the game-over screen and destroys the ship.
 * crashHandled and shipIsAlive make that run at most once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class shipScript : MonoBehaviour
{
    public Rigidbody2D myRigidbody;
    public float flapForce;

    public bool shipIsAlive = true;

    public LogicScript logic;

    public AudioClip flapSound; // Assign in the Inspector
    public AudioClip crashSound; // Assign in the Inspector
    private AudioSource audioSource;

    public GameObject explosionPrefab;

    private float killZone = -10;
    private float r_killZone = 10;


    /// <summary>
    /// Set together with shipIsAlive in HandleCrash, so the band check and the collision callback
    /// cannot both trigger it.
    /// </summary>
    private bool crashHandled = false;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        if (flapSound != null && audioSource != null)
        {
            audioSource.loop = false;
        }

        MoveInFromLeft();

        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();

        if (myRigidbody == null)
        {
            myRigidbody = GetComponent<Rigidbody2D>();
        }
    }


    // Update is called once per frame
    void Update()
    {
        // The bounds are exclusive: a y of exactly -10 or 10 does not crash.
        if (transform.position.y < killZone || transform.position.y > r_killZone)
        {
            if (shipIsAlive && !crashHandled)
            {
                HandleCrash();
            }
        }

        if (Input.GetKeyDown(KeyCode.Space) && shipIsAlive)
        {
            // Assigning velocity makes every flap the same strength whatever the fall speed. It
            // also zeroes x, so the 5 units/s given after the glide stops at the first flap.
            myRigidbody.linearVelocity = Vector2.up * flapForce;

            if (flapSound != null && audioSource != null)
            {
                audioSource.PlayOneShot(flapSound); // Play the flap sound
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (shipIsAlive && !crashHandled)
        {
            HandleCrash();
        }
    }

    private void HandleCrash()
    {
        // The flags are set before anything else, so a second callback in the same frame finds the
        // crash already handled.
        crashHandled = true;
        shipIsAlive = false;

        // Play crash sound
        if (crashSound != null && audioSource != null)
        {
            // PlayClipAtPoint plays through a temporary source at this point, so the sound keeps
            // playing after the Destroy below.
            AudioSource.PlayClipAtPoint(crashSound, transform.position);
        }

        // Play explosion animation
        if (explosionPrefab != null)
        {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        }

        // Showing the game-over screen is what AsteroidMoveScript watches to clear asteroids and
        // GreetScript watches to stop the music.
        logic.gameOver();

        // Destroy the ship immediately after crash
        Destroy(gameObject);
    }

    public void MoveInFromLeft()
    {
        StartCoroutine(MoveInCoroutine());
    }

    private IEnumerator MoveInCoroutine()
    {
        // Only x is animated, and the ship keeps the y it was placed at.
        Vector3 startPos = new Vector3(-12f, transform.position.y, 0f);
        Vector3 endPos = new Vector3(-3f, transform.position.y, 0f);
        transform.position = startPos;

        if (myRigidbody == null)
        {
            myRigidbody = GetComponent<Rigidbody2D>();
        }
        myRigidbody.isKinematic = true; // Disable physics during movement

        float duration = 3f;
        float elapsed = 0f;

        // elapsed/duration runs from 0 up to just below 1, so the exact end position is set after
        // the loop.
        while (elapsed < duration)
        {
            transform.position = Vector3.Lerp(startPos, endPos, elapsed / duration);
            elapsed += Time.deltaTime;
            yield return null;
        }

        transform.position = endPos;
        myRigidbody.isKinematic = false; // Re-enable physics after moving
        myRigidbody.linearVelocity = new Vector2(5f, 0f); // Set initial horizontal velocity
    }
}
