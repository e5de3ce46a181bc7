/*
 * Ties a particle to the object handed to addParticle, which waveCollision calls with a wave's
 * shooter. The particle shows that owner's sprite, and a constant force acts on it each frame. The
 * link breaks once the owner is more than maxGravDist away. timer reads element to count each
 * player's particles.
 */
using UnityEngine;

public class attractParticles : MonoBehaviour {

    public static int maxParticles = 2;
    public GameObject element;

    public Sprite player1Sprite;
    public Sprite player2Sprite;
    public Sprite otherSprite;

    public float maxGravDist = 4f;
    public float maxGravity = 40f;
    public float gravityModule = 1f;
    public float delayChange = 2f;
    /// <summary>
    /// Starts above delayChange so the first addParticle call takes effect immediately.
    /// </summary>
    private float deltaTime = 4f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (this.element != null)
        {
            float dist = Vector2.Distance(element.transform.position, transform.position);
            var direction = (Vector2)(this.element.transform.position - this.transform.position);
            // The force is negative along the vector from this particle to element, so it points
            // from element toward the particle. Its size stays at 40 at any distance.
            var gravityForce = maxGravity * gravityModule * -1;

            GetComponent<Rigidbody2D>().AddForce(gravityForce * direction.normalized);

            // Past 4 units the owner is cleared and the neutral sprite returns, so timer no longer
            // counts this particle for anyone.
            if (dist > maxGravDist)
            {
                element = null;
                GetComponent<SpriteRenderer>().sprite = otherSprite;
            }
        }
        deltaTime += Time.deltaTime;
    }

    public void addParticle(GameObject particle)
    {
        // After a change, further calls are ignored for delayChange seconds, 2 by default, so
        // repeated wave hits cannot switch the owner every frame.
        if (deltaTime > delayChange)
        {
            this.element = particle;
            deltaTime = 0f;
            if(element.name == "Player1")
            {
                GetComponent<SpriteRenderer>().sprite = player1Sprite;
            }
            else if(element.name == "Player2")
            {
                GetComponent<SpriteRenderer>().sprite = player2Sprite;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = otherSprite;
            }
        }
    }
}
