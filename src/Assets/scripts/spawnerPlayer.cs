using UnityEngine;

public class spawnerPlayer : MonoBehaviour {

    /// <summary>
    /// waveShot sets this to the player that fired, and waveCollision reads it.
    /// </summary>
    public GameObject spawner;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
