/*
 * Bobs this object up and down around its starting local position on a sine wave.
 */
using UnityEngine;
using TMPro;

public class BouncingTitleText : MonoBehaviour
{
    public float bounceSpeed = 2f;
    public float bounceHeight = 10f;
    private TMP_Text textComponent;
    private Vector3 originalPosition;

    void Start()
    {
        textComponent = GetComponent<TMP_Text>();
        originalPosition = transform.localPosition;
    }

    void Update()
    {
        // The offset ranges from -bounceHeight to +bounceHeight. One cycle takes 2π/bounceSpeed
        // seconds, about 3.14 s at the default 2.
        float yOffset = Mathf.Sin(Time.time * bounceSpeed) * bounceHeight;
        transform.localPosition = originalPosition + new Vector3(0, yOffset, 0);
    }
}
