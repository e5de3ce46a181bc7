using UnityEngine;
using UnityEngine.SceneManagement;

public class resetGame : MonoBehaviour {

    public bool canReset = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (canReset)
        {
            // Update still runs while timeScale is 0, so keys are read during the pause.
            if (Input.anyKey)
            {
                SceneManager.LoadScene(1);
                // Restores the time scale that timer and verifyLimits set to zero.
                Time.timeScale = 1;
            }
        }
	}
}
