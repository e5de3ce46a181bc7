using UnityEngine;

public class lifeTime : MonoBehaviour {

    public float lifeT = 4f;
    private float currentTime = 0f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        currentTime += Time.deltaTime;
        // Counts scaled time, so nothing expires while timeScale is 0.
        if(currentTime > lifeT)
        {
            Destroy(gameObject);
        }
    }
}
