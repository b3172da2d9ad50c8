using UnityEngine;

public class introScript : MonoBehaviour
{
    public AudioClip introClip; // Assign in the Inspector
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // The intro clip plays once on start, if both the clip and an AudioSource are present.
        if (introClip != null && audioSource != null)
        {
            audioSource.PlayOneShot(introClip);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
