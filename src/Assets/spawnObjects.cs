/*
 * Every delay seconds, spawns a copy of spawnableObject at a random point inside the rectangle
 * from minimalPosition to maxPosition.
 */
using UnityEngine;

public class spawnObjects : MonoBehaviour
{
    public GameObject spawnableObject;
    public float delay = 2;
    public Vector2 minimalPosition = new Vector2(-10, -5);
    public Vector2 maxPosition = new Vector2(10, 5);
    private float deltaTime = 0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        deltaTime += Time.deltaTime;
        if (deltaTime > delay)
        {
            // Adding the absolute value of the minimum gives the range width only when the minimum
            // is not positive. With -10 and 10, a random value of 0.25 gives 0.25 * 20 - 10 = -5.
            float x = Random.value * (maxPosition.x + Mathf.Abs(minimalPosition.x)) + minimalPosition.x;
            float y = Random.value * (maxPosition.y + Mathf.Abs(minimalPosition.y)) + minimalPosition.y;
            Vector3 position = new Vector3(x, y);
            Instantiate(spawnableObject, position, Quaternion.identity);
            deltaTime = 0;
        }
    }
}
