using UnityEngine;

public class shipZoom : MonoBehaviour
{
    public GameObject ship;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void spawnShip()
    {
        // The new ship appears at x = -14 at this object's height.
        GameObject newShip = Instantiate(ship, new Vector3(-14,
                                                                 transform.position.y,
                                                                 0),
                                                                 transform.rotation);

        Rigidbody2D rb = newShip.AddComponent<Rigidbody2D>();
        // With gravity at 0, the ship moves only at the set speed of 25 units per second to the
        // right.
        rb.gravityScale = 0f;
        rb.linearVelocity = new Vector2(25f, 0f);
    }
}
