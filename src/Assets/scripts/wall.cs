/*
 * Destroys a Wave-tagged object that enters this trigger when that wave's waveType is in
 * wavesDestructables.
 */
using System.Collections.Generic;
using UnityEngine;

public class wall : MonoBehaviour {
    /// <summary>
    /// By default the list leaves out X, so X-type waves pass through the wall.
    /// </summary>
    public List<Assets.scripts.waveTypes> wavesDestructables = new List<Assets.scripts.waveTypes>
    {
        Assets.scripts.waveTypes.Circle,
        Assets.scripts.waveTypes.Square,
        Assets.scripts.waveTypes.Triangle
    };

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Wave")
        {
            // Every Wave-tagged object needs a waveType component for this lookup.
            var type = other.gameObject.GetComponent<waveType>();
            if (this.wavesDestructables.Contains(type.type))
            {
                Destroy(other.gameObject);
            }
        }
    }
}
