/*
 * Scales its object up uniformly and destroys the object once its x scale passes maxLength.
 */
using UnityEngine;
 
public class grow : MonoBehaviour
{
    public float maxLength = 3f;
    public float gowingSpeed = 2f;
 
    void Start()
    {
    }
 
    // Update is called once per frame
    void Update()
    {
        if(transform.localScale.x > maxLength)
        {
            Destroy(gameObject);
        }
        transform.localScale += gowingSpeed * Time.deltaTime * Vector3.one;
        // The collider radius is kept at one tenth of the scale, which the collider's own scaling
        // then enlarges.
        GetComponent<CircleCollider2D>().radius = transform.localScale.x / 10;
    }
}
