using UnityEngine;

public class PipeSpawnScript : MonoBehaviour
{
    public float spawnInterval = 5f; // Time in seconds before spawning a new asteroid
    private float spawnTimer;

    public float spawnHeight = 3.5f;

    public GameObject asteroid;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The timer counts up to spawnInterval, then spawns and resets to zero, giving one
        // asteroid about every 5 seconds.
        if (spawnTimer < spawnInterval)
        {
            spawnTimer += Time.deltaTime;
        }
        else
        {
            spawnAsteroid();
            spawnTimer = 0;
        }
    }

    void spawnAsteroid()
    {
        // The asteroid's height is picked at random within spawnHeight of the spawner; with the
        // spawner at y = 0 that is -3.5 to 3.5.
        float lowest = transform.position.y - spawnHeight;

        float highest = transform.position.y + spawnHeight;

        Instantiate(asteroid, new Vector3(transform.position.x,
                                          Random.Range(lowest, highest),
                                          0), transform.rotation);
    }
}
