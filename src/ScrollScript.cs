/*
 * Scrolls a background material's texture sideways by speed texture units each second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollScript : MonoBehaviour
{
    public float speed;
    [SerializeField] private Renderer bgRenderer;
    private void Update()
    {
        bgRenderer.material.mainTextureOffset += new Vector2(speed * Time.deltaTime, 0f);
    }
}
