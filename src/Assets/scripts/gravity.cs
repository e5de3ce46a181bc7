/*
 * Applies a distance-weighted force to every object carrying one of the listed tags that lies
 * within maxGravDist of this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class gravity : MonoBehaviour
{
    public float maxGravDist = 4f;
    public string[] tagsWithGravity = { "Player" };
    private GameObject[] attracted = { };

    public float maxGravity = 35f;
    public float gravityModule = 1f;

    // Use this for initialization
    void Start()
    {
        // The list is rebuilt again in every Update, so this call only fills it before the first
        // frame.
        getAttracted();
    }

    void getAttracted()
    {
        var attr = new List<GameObject>();
        foreach (string tag in tagsWithGravity)
        {
            attr.AddRange(GameObject.FindGameObjectsWithTag(tag));
        }
        this.attracted = attr.ToArray();
    }

    // Update is called once per frame
    void Update()
    {
        // Scanning each frame includes objects that were created or destroyed since the last
        // frame.
        getAttracted();
        foreach (GameObject ob in attracted)
        {
            var dist = Vector2.Distance(ob.transform.position, transform.position);
            if(dist <= maxGravDist)
            {
                var direction = (Vector2)(ob.transform.position - this.transform.position);
                // The force falls off linearly with distance: at distance 0 it is 35, at 2 it is
                // (1 - 0.5) * 35 = 17.5, and at 4 it is 0. It points from this object toward ob,
                // and every tagged object needs a Rigidbody2D.
                var gravityForce = (float)((1d - dist / maxGravDist) * maxGravity * gravityModule);
                ob.GetComponent<Rigidbody2D>().AddForce(gravityForce * direction.normalized);
            }
        }
    }
}
