/*
 * Adds one point through the LogicScript found by the "Logic" tag whenever an object on physics
 * layer 3 enters this trigger, then plays passSound if both the clip and an AudioSource exist.
 */
using UnityEngine;

public class AsteroidMiddleScript : MonoBehaviour
{
    public AudioClip passSound;
    private AudioSource coinSource;
    public LogicScript logic;

    void Start()
    {
        coinSource = GetComponent<AudioSource>();
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            logic.addScore(1);

            // The score is already added above, so a missing clip or AudioSource only silences the
            // pass.
            if (passSound != null && coinSource != null)
            {
                coinSource.PlayOneShot(passSound);
            }
        }
    }
}
