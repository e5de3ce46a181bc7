using UnityEngine;
 
public class controller : MonoBehaviour
{
    private Rigidbody2D rigidBody;
    public AudioSource som;
    public float speed = 1.0f;
    public float maxVelocity = 2f;
 
    // Use this for initialization
    void Start ()
    {
        rigidBody = GetComponent<Rigidbody2D> ();
    }

    // Update is called once per frame
    void Update()
    {
        float halfKey = Input.GetAxis("Horizontal") * speed;
        float rightKey = Input.GetAxis("Vertical") * speed;
        if(halfKey != 0 || rightKey != 0)
        {
        }

        rigidBody.velocity = new Vector2(halfKey, rightKey);

        var clampVelX = Mathf.Min(rigidBody.velocity.x, maxVelocity);
        var clampVelY = Mathf.Min(rigidBody.velocity.y, maxVelocity);

        rigidBody.velocity = new Vector2(clampVelX, clampVelY);
    }
}
