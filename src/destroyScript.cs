using UnityEngine;

public class destroyScript : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip destroySound; // Assign in the inspector

    void Start()
    {
        // The AudioSource is looked up only when a destroy clip is set.
        if (destroySound != null)
        {
            audioSource = GetComponent<AudioSource>();
            if (audioSource != null)
                audioSource.PlayOneShot(destroySound);
        }

        // Get animation length if possible, otherwise use default
        Animator animator = GetComponent<Animator>();
        // Without an Animator or clips the object lives 1 second; otherwise it lives as long as
        // the first clip.
        float destroyDelay = 1f;
        if (animator != null && animator.runtimeAnimatorController != null)
        {
            AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
            if (clips.Length > 0)
                destroyDelay = clips[0].length;
        }

        Destroy(gameObject, destroyDelay); // Destroy the object after animation
    }
}
