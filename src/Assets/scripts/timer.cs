/*
 * Counts down the round and shows the time with one decimal place. When the time reaches zero, it
 * scores particle ownership, announces the winner, pauses the game and arms resetGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour {

    public float initialTime = 90;
    private string winner = "Anyone";
    private Text timerLabel;
    private Text finishLabel;
    private Text resetLabel;
    public AudioSource som;
    public AudioSource arenaSom;

    // Use this for initialization
    void Start () {
        this.timerLabel = GameObject.Find("Timer").GetComponent<Text>();
        this.finishLabel = GameObject.Find("Finish").GetComponent<Text>();
        this.resetLabel = GameObject.Find("FinishPressKey").GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        // The check runs before the decrement. The frame that clamps the time to 0 still shows it,
        // and the next frame finishes the round. Disabling the component stops further Updates.
        if(initialTime <= 0)
        {
            countAndFinish();
            this.enabled = false;
        }
        initialTime = Mathf.Max(initialTime - Time.deltaTime, 0);
        var actual = initialTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
        // The invariant culture guarantees a '.' separator, so "87.3456" is cut to "87.3". At
        // exactly 0 there is no dot, so IndexOf returns -1 and Substring(0, 1) keeps "0".
        actual = actual.Substring(0, actual.IndexOf(".") + 2);
        this.timerLabel.text = actual;
		
	}

    void countAndFinish()
    {
        // Every Particle-tagged object needs an attractParticles component. Particles with no
        // owner, or with another owner name, count for nobody.
        var particles = GameObject.FindGameObjectsWithTag("Particle");
        var scPlayer1 = 0;
        var scPlayer2 = 0;
        foreach(var part in particles)
        {
            var ob = part.GetComponent<attractParticles>().element;
            if(ob != null)
            {
                if(ob.name == "Player1")
                {
                    scPlayer1 += 1;
                }
                else if (ob.name == "Player2")
                {
                    scPlayer2 += 1;
                }
            }
        }
        // On a tie the winner stays "Anyone".
        if (scPlayer1 > scPlayer2)
        {
            this.winner = "Player 1";
        }
        else if (scPlayer1 < scPlayer2)
        {
            this.winner = "Player 2";
        }
        this.finishLabel.text = winner + " wins!";
        this.resetLabel.text = "Press any key to play again";
        this.som.Play();
        this.arenaSom.Stop();
        // A time scale of 0 freezes physics and Time.deltaTime. resetGame then waits for any key
        // to reload scene 1 and restore the time scale.
        Time.timeScale = 0;
        var scriptReset = GameObject.Find("Reset").GetComponent<resetGame>();
        scriptReset.enabled = true;
        scriptReset.canReset = true;
    }
}
