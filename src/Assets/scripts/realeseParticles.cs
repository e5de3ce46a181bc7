using UnityEngine;

public class realeseParticles : MonoBehaviour
{ 
    public GameObject waveX;
    // Use this for initialization
    void Start ()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // A wave spawns every frame the axis is non-zero, with no cooldown, as a child of this
        // object.
        if(Input.GetAxis("Fire3") != 0)
        {
            var wave = Instantiate(waveX, this.transform);
            wave.transform.position = this.transform.position;
            wave.transform.parent = this.transform;
        }
    }
}
