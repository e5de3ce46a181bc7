/*
 * Hands the shooter of any wave that touches this particle to attractParticles.addParticle, which
 * may rebind the particle to that shooter.
 */
using UnityEngine;

public class waveCollision : MonoBehaviour {


    // Use this for initialization
    void Start () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Wave")
        {
            var spawner = other.gameObject.GetComponent<spawnerPlayer>().spawner;
            GetComponent<attractParticles>().addParticle(spawner);
        }
    }
}
