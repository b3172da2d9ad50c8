/*
 * Slides this object left at speed units per second and wraps it back to the right once it passes
 * a threshold.
 */
using UnityEngine;

public class SpriteScrollScript : MonoBehaviour
{
    public float speed = 1f;
    public float resetPositionX = -21f;
    public float startPositionX = 19f;

    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        transform.position += Vector3.left * speed * Time.deltaTime;

        // With the defaults it moves from its start to x -21, then jumps to x 19, keeping the y
        // and z it had in Start, and repeats.
        if (transform.position.x <= resetPositionX)
        {
            transform.position = new Vector3(startPositionX, startPosition.y, startPosition.z);
        }
    }
}
