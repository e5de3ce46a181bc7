/*
 * Drives the second player by setting its Rigidbody2D velocity each frame from the Horizontal2 and
 * Vertical2 axes, then capping that velocity.
 */
using UnityEngine;
 
public class Controller2 : MonoBehaviour
{
    private Rigidbody2D rigidBody;
    public AudioSource som;
    public float speed = 2.0f;
    public float maxVelocity = 3f;
 
    // Use this for initialization
    void Start ()
    {
        rigidBody = GetComponent<Rigidbody2D> ();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal2") * speed;
        float vertical = Input.GetAxis("Vertical2") * speed;
        if(horizontal != 0 || vertical != 0)
        {
        }

        // The velocity is replaced rather than added to, so the body stops as soon as both axes
        // read zero.
        rigidBody.velocity = new Vector2(horizontal, vertical);

        // Each component is capped only from above: axis 1 times speed 2 gives 2, which is under
        // the cap of 3, while -2 stays -2.
        var clampVelX = Mathf.Min(rigidBody.velocity.x, maxVelocity);
        var clampVelY = Mathf.Min(rigidBody.velocity.y, maxVelocity);

        rigidBody.velocity = new Vector2(clampVelX, clampVelY);
    }
}
