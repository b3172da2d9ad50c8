/*
 * Makes a TextMeshPro label a replay button with the shared menu hover look: bold, upper-case,
 * yellow and outlined over a grey background Image while the pointer is over it, restored on exit.
 * A click plays a sound, tints the label red for two seconds and asks LogicScript to reload the
 * active scene. Start stores the original text and colours and finds LogicScript by the "Logic"
 * tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(TMP_Text))]
[RequireComponent(typeof(AudioSource))]
public class ReplayLogic : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public AudioClip hoverSound; // Assign in the inspector
    public AudioClip clickSound; // Assign in the inspector
    private AudioSource audioSource;

    public TMP_Text tmpText;
    private string originalText;
    private Color originalColor;
    private float originalOutlineWidth;

    public LogicScript logic;

    public Image hoverBackground; // Assign in inspector (the Image behind the text)
    public Color hoverBgColor = new Color(0.1f, 0.1f, 0.1f, 0.8f); // Grey with transparency
    private Color originalBgColor;

    void Start()
    {
        // An object tagged "Logic" with a LogicScript must exist, or this throws and the later
        // setup lines never run.
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();


        audioSource = GetComponent<AudioSource>();
        originalText = tmpText.text;
        originalColor = tmpText.color;
        originalOutlineWidth = 0f;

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
        // Built from originalText, so repeated enters always give the same upper-case string.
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
        // Restores to 0, the width Start stores, whatever the outline was set to in the editor.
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
        // Cancelling first keeps a single pending reset, timed from the latest click.
        Invoke(nameof(ResetColor), 2f);

        // The reload recreates the scene's objects, so the pending colour reset belongs to a label
        // that is replaced.
        logic.restartGame();
    }

    void ResetColor()
    {
        tmpText.color = originalColor;
    }
}
