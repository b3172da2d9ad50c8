using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GreetScript : MonoBehaviour
{
    public float readyDuration = 1.5f;
    public float goDuration = 1f;
    public float typingSpeed = 0.05f; // Time between each letter (in seconds)

    public LogicScript logic;
    public TMP_Text greetText;

    private AudioSource musicSource;
    public AudioClip gameMusic; // Assign in the Inspector
    public AudioClip dialogSound; // Assign in the inspector
    private AudioSource dialogAudioSource;

    void Start()
    {
        // Setup and play background music on the same GameObject
        musicSource = GetComponent<AudioSource>();
        // Music starts at half volume and loops; the greeting coroutine plays it again after
        // "GO!".
        if (gameMusic != null && musicSource != null)
        {
            musicSource.clip = gameMusic;
            musicSource.volume = 0.5f;
            musicSource.loop = true;
            musicSource.Play();
        }

        // Find the LogicScript instance in the scene
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
        // If no text is assigned, the TMP_Text on this object is used.
        if (greetText == null)
            greetText = GetComponent<TMP_Text>();

        // Setup dialog sound on a separate AudioSource
        dialogAudioSource = gameObject.AddComponent<AudioSource>();
        dialogAudioSource.playOnAwake = false;
        dialogAudioSource.clip = dialogSound;

        StartCoroutine(GreetRoutine());
    }

    /// <summary>
    /// Each TypeText call finishes before its pause starts, so "Ready?" is fully typed, held for
    /// readyDuration, then replaced by "GO!".
    /// </summary>
    IEnumerator GreetRoutine()
    {
    // Type "Ready"
        yield return StartCoroutine(TypeText("Ready?"));
        yield return new WaitForSeconds(readyDuration);
        
        // Type "Go"
        yield return StartCoroutine(TypeText("GO!"));
        yield return new WaitForSeconds(goDuration);

        // Hide the text
        greetText.enabled = false;

        // Play restarts the music from the beginning of the clip.
        if (musicSource != null)
            musicSource.Play();
    }
    

    IEnumerator TypeText(string message)
    {
        // The text is cleared first, so each message replaces the previous one.
        greetText.text = "";
        for (int i = 0; i < message.Length; i++)
        {
            greetText.text += message[i];

            // Play dialog sound if assigned and not a space
            if (dialogSound != null && !char.IsWhiteSpace(message[i]))
            {
                dialogAudioSource.PlayOneShot(dialogSound);
            }

            yield return new WaitForSeconds(typingSpeed);
        }
    }

    void Update()
    {
        // Music stops once the game-over screen is shown.
        if (logic.gameOverScreen.activeSelf && musicSource != null && musicSource.isPlaying)
        {
            musicSource.Stop();
        }
    }
}
