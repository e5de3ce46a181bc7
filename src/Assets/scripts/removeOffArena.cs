using UnityEngine;

public class removeOffArena : MonoBehaviour {

    /// <summary>
    /// Static, so one value applies to every instance.
    /// </summary>
    public static float maxDist = 5;

    private GameObject arena;

    // Use this for initialization
    void Start () {
        // Needs an object tagged Arena to exist at Start.
        arena = GameObject.FindGameObjectWithTag("Arena");
	}
	
	// Update is called once per frame
	void Update () {
        float dist = Vector2.Distance(arena.transform.position, transform.position);
        if (dist > maxDist)
        {
            Destroy(gameObject);
        }
	}
}
