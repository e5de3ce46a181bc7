using UnityEngine;
using UnityEngine.SceneManagement;

public class playGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void play()
    {
        // Loads build index 1, the same scene resetGame loads.
        SceneManager.LoadScene(1);
    }
}
