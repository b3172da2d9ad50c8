/*
 * Plays an optional hover sound when the pointer enters and an optional click sound on click, both
 * through this object's AudioSource, with no visual change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class buttonScript : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler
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
        if (hoverSound != null)
            audioSource.PlayOneShot(hoverSound);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (clickSound != null)
            audioSource.PlayOneShot(clickSound);

    }


}
