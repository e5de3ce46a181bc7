/*
 * Fires the first player's waves on the Shot1 axis. It spends one charge per wave, and HudOn
 * displays the charge count. It runs two timers: one for the refill of charges up to maxCharges,
 * and one for the delay between shots.
 */
using UnityEngine;

public class waveShot : MonoBehaviour
{
    public GameObject wave;
    public float delayWave = 1f;
    public static float maxCharges = 3f;
    public AudioSource som;
    public float delayCharge = 3f;
    private float deltaTimeCharge = 0f;

    public float charges = 3f;
    /// <summary>
    /// Starts above delayWave so the first shot is available at once.
    /// </summary>
    private float deltaTime = 3f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        deltaTime += Time.deltaTime;
        deltaTimeCharge += Time.deltaTime;
        // The refill timer keeps running while charges are full. After 10 s at 3 charges, a shot
        // drops to 2, and the next frame refills to 3 because 10 > 3.
        if (deltaTimeCharge > delayCharge && charges < maxCharges)
        {
            charges += 1;
            deltaTimeCharge = 0;
        }
        if (deltaTime > delayWave && charges > 0)
        {
            if (Input.GetAxis("Shot1") != 0)
            {
                // The wave is parented to the player so it follows them. spawner records the
                // shooter for waveCollision and, through it, for scoring.
                var wav = Instantiate(wave, this.transform);
                wav.transform.position = this.transform.position;
                wav.transform.parent = this.transform;
                wav.GetComponent<spawnerPlayer>().spawner = this.gameObject;
                charges -= 1;
                deltaTime = 0;
                som.Play();
            }
        }
    }
}
