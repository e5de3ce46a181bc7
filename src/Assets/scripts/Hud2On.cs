/*
 * Keeps the second player's charge display in step with waveShot2.charges. It places one spriteOn
 * copy on each HUDP2-tagged slot per available charge, adding or removing at most one sprite per
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hud2On : MonoBehaviour
{

    private waveShot2 shotter;
    public GameObject spriteOn;
    private GameObject[] huds;
    private List<GameObject> hudsOn = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        shotter = GameObject.Find("Player2").GetComponent<waveShot2>();
        huds = GameObject.FindGameObjectsWithTag("HUDP2");
    }

    // Update is called once per frame
    void Update()
    {
        // The next slot's index is the number of sprites already shown. For example, with 1 sprite
        // shown and 3 charges, a sprite is placed at huds[1]. The Length check keeps the index
        // within the slots.
        if (hudsOn.Count < shotter.charges && hudsOn.Count < huds.Length)
        {
            var t = huds[hudsOn.Count].transform;
            hudsOn.Add(Instantiate(spriteOn, t.position, Quaternion.identity));
        }
        else if (hudsOn.Count > shotter.charges && hudsOn.Count > 0)
        {
            // Sprites are removed from the end of the list, so the highest slot empties first.
            var i = hudsOn.Count - 1;
            Destroy(hudsOn[i]);
            hudsOn.RemoveAt(i);
        }
    }
}
