using UnityEngine;

public class AsteroidMoveScript : MonoBehaviour
{
    public float moveSpeed = 6f;
    private float deadZone = -30;
    public LogicScript logic;

    
    void Start()
    {
        logic = GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();

        // A zero or negative speed would leave the asteroid still or drifting right, so it is
        // replaced with 5.
        if (moveSpeed <= 0)
        {
            Debug.LogWarning("Move speed is not set or is less than or equal to zero. Defaulting to 5.");
            moveSpeed = 5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + (Vector3.left * moveSpeed) * Time.deltaTime;
        
        // Past the dead zone at x = -30 the asteroid is off screen and is removed.
        if (transform.position.x < deadZone)
        {
            Destroy(gameObject);
        }
        else if (logic.gameOverScreen.activeSelf)
        {
            Destroy(gameObject);
        }
    }
}
