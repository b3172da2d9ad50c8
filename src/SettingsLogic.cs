/*
 * Gives a TextMeshPro label the shared menu hover behaviour: a sound, bold upper-case yellow
 * outlined text and a grey background Image on enter, all restored on exit. A click only plays a
 * sound and flashes the label red for two seconds, with no navigation. Start captures the original
 * text and colours and requires an object tagged "zoom" with a shipZoom component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(TMP_Text))]
[RequireComponent(typeof(AudioSource))]
public class SettingsLogic : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public AudioClip hoverSound; // Assign in the inspector
    public AudioClip clickSound; // Assign in the inspector
    private AudioSource audioSource;

    public TMP_Text tmpText;
    private string originalText;
    private Color originalColor;
    private float originalOutlineWidth;

    private shipZoom zoom;

    public Image hoverBackground; // Assign in inspector (the Image behind the text)
    public Color hoverBgColor = new Color(0.1f, 0.1f, 0.1f, 0.8f); // Grey with transparency
    private Color originalBgColor;

    void Start()
    {
        // This throws if no object carries the "zoom" tag, which also stops the setup below from
        // running.
        zoom = GameObject.FindGameObjectWithTag("zoom").GetComponent<shipZoom>();


        audioSource = GetComponent<AudioSource>();
        originalText = tmpText.text;
        originalColor = tmpText.color;
        originalOutlineWidth = 0f;

        
        // Falls back to an Image on this object or a parent.
        if (hoverBackground == null)
            hoverBackground = GetComponentInParent<Image>();

      
        if (hoverBackground != null)
            originalBgColor = hoverBackground.color;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (hoverSound != null)
            audioSource.PlayOneShot(hoverSound);

        tmpText.fontStyle = FontStyles.Bold;
        // Upper-casing the stored originalText keeps repeated hovers from stacking changes.
        tmpText.text = originalText.ToUpper();
        tmpText.color = UnityEngine.Color.yellow;
        tmpText.outlineWidth = 0.25f;
        tmpText.outlineColor = UnityEngine.Color.white;
        tmpText.fontSize = 20f; 

        
        if (hoverBackground != null)
        {
            hoverBackground.enabled = true;
            hoverBackground.color = hoverBgColor;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tmpText.fontStyle = FontStyles.Normal;
        tmpText.text = originalText;
        tmpText.color = originalColor;
        // Returns the outline to 0, the value Start stores, not one read from the label.
        tmpText.outlineWidth = originalOutlineWidth;

       
        if (hoverBackground != null)
        {
            hoverBackground.color = originalBgColor;
            hoverBackground.enabled = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (clickSound != null)
            audioSource.PlayOneShot(clickSound);

        

        tmpText.color = UnityEngine.Color.red;
        CancelInvoke(nameof(ResetColor));
        // Any earlier pending reset is cancelled, so the red lasts 2 seconds from the most recent
        // click.
        Invoke(nameof(ResetColor), 2f);
    }
    void ResetColor()
    {
        tmpText.color = originalColor;
    }
}
