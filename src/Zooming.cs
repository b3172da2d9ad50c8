/*
 * Plays an optional spawn sound once on Start, then destroys its object once its x position
 * reaches 14 or more.
 */
using UnityEngine;

public class Zooming : MonoBehaviour
{
    float crashZone = 14f;

    public AudioClip spawnSound;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        if (spawnSound != null && audioSource != null)
        {
            audioSource.PlayOneShot(spawnSound);
        }
    }

    void Update()
    {
        if (transform.position.x >= crashZone)
            Destroy(gameObject);
    }
}
