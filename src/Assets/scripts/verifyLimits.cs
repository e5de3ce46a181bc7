/*
 * Ends the round when either player moves more than distanceMax from this object. The remaining
 * player is declared the winner, the game is paused and resetGame is armed for a restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class verifyLimits : MonoBehaviour {

    public float distanceMax = 5;
    private GameObject[] players;
    private string winner = "Anyone";
    private Text finishLabel;
    private Text resetLabel;
    public AudioSource som;
    public AudioSource arenaSom;

    // Use this for initialization
    void Start () {
        // Players are looked up once, so any Player-tagged object created later is never checked.
        this.players = GameObject.FindGameObjectsWithTag("Player");
        this.finishLabel = GameObject.Find("Finish").GetComponent<Text>();
        this.resetLabel = GameObject.Find("FinishPressKey").GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        foreach(GameObject player in this.players)
        {
            var dist = Vector2.Distance(player.transform.position, transform.position);
            if(dist > distanceMax)
            {
                // The player who left the area loses. Any other name leaves the winner as
                // "Anyone".
                if(player.name == "Player1")
                {
                    this.winner = "Player 2";
                }
                else if(player.name == "Player2")
                {
                    this.winner = "Player 1";
                }
                // Emptying the cached array stops checks in later frames. The loop already running
                // still walks the array it started with.
                this.players = new GameObject[0];
                DestroyImmediate(player);
                this.som.Play();
                this.arenaSom.Stop();
                Time.timeScale = 0;
                var scriptReset = GameObject.Find("Reset").GetComponent<resetGame>();
                scriptReset.enabled = true;
                scriptReset.canReset = true;
                this.finishLabel.text = winner + " wins!";
                this.resetLabel.text = "Press any key to play again";
            }
        }
		
	}
}
