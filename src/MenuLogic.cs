/*
 * Turns a TextMeshPro label into a menu button through the EventSystem pointer interfaces.
 * Hovering plays an optional sound, makes the label bold, upper-case and yellow with a white
 * outline, and shows a grey background Image. Leaving restores the stored text, colour and outline
 * and hides the background. A click plays a sound, tints the label red for two seconds and loads
 * the scene named "title". Start must run before any pointer event, because it captures the values
 * the handlers restore.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(TMP_Text))]
[RequireComponent(typeof(AudioSource))]
public class MenuLogic : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public AudioClip hoverSound; // Assign in the inspector
    public AudioClip clickSound; // Assign in the inspector
    private AudioSource audioSource;

    public TMP_Text tmpText;
    /// <summary>
    /// Enter and exit both build from this copy, so repeated hovers never upper-case an already
    /// changed string.
    /// </summary>
    private string originalText;
    private Color originalColor;
    private float originalOutlineWidth;

    private string sceneToLoad = "title";

    private shipZoom zoom;

    public Image hoverBackground; // Assign in inspector (the Image behind the text)
    public Color hoverBgColor = new Color(0.1f, 0.1f, 0.1f, 0.8f); // Grey with transparency
    private Color originalBgColor;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        originalText = tmpText.text;
        originalColor = tmpText.color;
        // The outline width is not read from the label, so every exit sets it to 0.
        originalOutlineWidth = 0f;

        // If not assigned in inspector, try to find an Image in the parent
        if (hoverBackground == null)
            hoverBackground = GetComponentInParent<Image>();

        // Store the original background color
        if (hoverBackground != null)
            originalBgColor = hoverBackground.color;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (hoverSound != null)
            audioSource.PlayOneShot(hoverSound);

        tmpText.fontStyle = FontStyles.Bold;
        // Upper-casing originalText rather than tmpText.text keeps the stored text the single
        // source for exit.
        tmpText.text = originalText.ToUpper();
        tmpText.color = UnityEngine.Color.yellow;
        tmpText.outlineWidth = 0.25f;
        tmpText.outlineColor = UnityEngine.Color.white;
        tmpText.fontSize = 20f;

        // Show the background image with grey transparent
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
        tmpText.outlineWidth = originalOutlineWidth;

        // Restore the background image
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
        // Cancelling first means repeated clicks leave one pending reset, and the 2-second timer
        // restarts from the latest click.
        CancelInvoke(nameof(ResetColor));
        Invoke(nameof(ResetColor), 2f);

        // The scene loads in the same click, right after the red tint is set.
        SwitchScene(sceneToLoad);
    }
    void ResetColor()
    {
        tmpText.color = originalColor;
    }

    public void SwitchScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
