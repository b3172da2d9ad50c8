/*
 * Makes a TextMeshPro label act as a hoverable, clickable menu entry. Start caches the label's
 * text and color, the background Image's color, and a shipZoom found by the zoom tag. The pointer
 * handlers restyle the label and background and restore them from those cached values. A click
 * turns the label red for two seconds and calls spawnShip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

[RequireComponent(typeof(TMP_Text))]
[RequireComponent(typeof(AudioSource))]
public class StartLogic : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public AudioClip hoverSound;
    public AudioClip clickSound;

    private AudioSource audioSource;
    public TMP_Text tmpText;
    private string originalText;
    private Color originalColor;
    private float originalOutlineWidth;

    private shipZoom zoom;

    public UnityEngine.UI.Image hoverBackground;
    private Color originalBgColor;
    public Color hoverBgColor = new Color(0.1f, 0.1f, 0.1f, 0.8f);

    private void Start()
    {
        // Fails with a null reference if no object carries the zoom tag.
        zoom = GameObject.FindGameObjectWithTag("zoom").GetComponent<shipZoom>();
        audioSource = GetComponent<AudioSource>();
        originalText = tmpText.text;
        originalColor = tmpText.color;
        originalOutlineWidth = 0f;

        // Falls back to an Image on this object or a parent, since GetComponentInParent checks
        // this object first.
        if (hoverBackground == null)
            hoverBackground = GetComponentInParent<UnityEngine.UI.Image>();

        if (hoverBackground != null)
            originalBgColor = hoverBackground.color;
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (hoverSound != null)
            audioSource.PlayOneShot(hoverSound);

        tmpText.fontStyle = FontStyles.Bold;
        // Uppercasing the cached original keeps repeated enters from compounding and lets exit
        // restore the exact text.
        tmpText.text = originalText.ToUpper();
        tmpText.color = Color.yellow;
        tmpText.outlineWidth = 0.25f;
        tmpText.outlineColor = Color.white;
        tmpText.fontSize = 20f;

        if (hoverBackground != null)
        {
            hoverBackground.enabled = true;
            hoverBackground.color = hoverBgColor;
        }
    }

    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        tmpText.fontStyle = FontStyles.Normal;
        tmpText.text = originalText;
        tmpText.color = originalColor;
        tmpText.outlineWidth = originalOutlineWidth;

        if (hoverBackground != null)
        {
            hoverBackground.color = originalBgColor;
            hoverBackground.enabled = false;
        }
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (clickSound != null)
            audioSource.PlayOneShot(clickSound);

        tmpText.color = Color.red;
        // Cancelling first restarts the timer on rapid clicks, so the label stays red until two
        // seconds after the last click.
        CancelInvoke("ResetColor");
        Invoke("ResetColor", 2f);

        zoom.spawnShip();
    }

    private void ResetColor()
    {
        tmpText.color = originalColor;
    }
}
