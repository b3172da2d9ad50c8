using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This class does not declare the pointer handler interfaces, so these methods run only when
/// something else calls them.
/// </summary>
public class buttonScript : MonoBehaviour
{
    public AudioClip hoverSound; // Assign in the inspector
    public AudioClip clickSound; // Assign in the inspector
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // With no hover clip assigned, the hover is silent.
        if (hoverSound != null)
            audioSource.PlayOneShot(hoverSound);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (clickSound != null)
            audioSource.PlayOneShot(clickSound);

    }


}
