using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Touching this trigger loads SampleScene, and only objects on layer 3 set it off.
/// </summary>
public class finish : MonoBehaviour
{
    private string sceneToLoad = "SampleScene"; // Name of the scene to load
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            SwitchScene(sceneToLoad);
        }
    }

    public void SwitchScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
