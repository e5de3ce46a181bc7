using UnityEngine;

public class waveType : MonoBehaviour {
    /// <summary>
    /// Checked against wall.wavesDestructables.
    /// </summary>
    public Assets.scripts.waveTypes type;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
