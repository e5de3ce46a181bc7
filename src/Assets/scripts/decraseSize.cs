using UnityEngine;

public class decraseSize : MonoBehaviour {

    public float decraseSpeed = 2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Destroy takes effect at the end of the frame, so the lines below still run once more.
        if(transform.localScale.x <= 0)
        {
            Destroy(gameObject);
        }
        transform.localScale -= decraseSpeed * Time.deltaTime * Vector3.one;
        // The collider radius follows the x scale.
        GetComponent<CircleCollider2D>().radius = transform.localScale.x;
    }
}
