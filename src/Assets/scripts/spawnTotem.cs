using UnityEngine;

public class spawnTotem : MonoBehaviour
{
    public GameObject totem;
    public float delay = 2;
    private float deltaTime = 0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        deltaTime += Time.deltaTime;
        // Runs once: after delay seconds it spawns the totem and destroys itself.
        if (deltaTime > delay)
        {
            Instantiate(totem, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
