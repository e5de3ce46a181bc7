/*
 * Each test starts from a freshly built arena: the constructor clears held axes, resets timeScale,
 * loads the menu, asks for scene 1 and runs one frame, at whose end the arena loads. The tests
 * then hold axes, move objects or call scripts directly, run frames through Scenes.Wait and check
 * labels, components and object counts. Engine.scene, Input.axes and Time are static and shared by
 * every test, which is why the reset comes first and why the tests run one at a time.
 */
using System.Linq;
using Assets.scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's arena, loaded through the SceneManager and run by the stand-in's frames of 1/50 s.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one. Without it,
    /// an axis held or a timeScale of 0 left by an earlier finish would carry over. After the
    /// single frame the arena objects exist, but their scripts first start on the next frame.
    /// </summary>
    public GameTests()
    {
        Input.axes.Clear();
        Time.timeScale = 1;
        Scenes.Register();
        Engine.Load(0);
        SceneManager.LoadScene(1);
        Wait(Scenes.frame);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    /// <summary>
    /// Throws when no object has that name or it has no Text.
    /// </summary>
    static string Label(string name) => Find(name).GetComponent<Text>().text;
    static void Hold(string axis, float value) => Input.axes[axis] = value;
    static void Wait(float seconds) => Scenes.Wait(seconds);
    static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y);
    /// <summary>
    /// Moves the particle to (x, 0) and claims it for the player directly through addParticle,
    /// without any wave.
    /// </summary>
    static attractParticles Claim(GameObject particle, float x, string player)
    {
        particle.transform.position = new Vector3(x, 0);
        var attract = particle.GetComponent<attractParticles>();
        attract.addParticle(Find(player));
        return attract;
    }

    /// <summary>
    /// Counts live copies of the named HUD prefab, e.g. "Charge1(Clone)".
    /// </summary>
    static int Sprites(string hud) => Engine.scene.Count(o => o.name == hud + "(Clone)");

    /// <summary>
    /// Each second the players are put back at their start spots, so whatever moved them can't take
    /// them out of the ring before the round timer runs out; WaitInPlace(88) is 88 s.
    /// </summary>
    static void WaitInPlace(int seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            Wait(1);
            Put("Player1", -2, 0);
            Put("Player2", 2, 0);
        }
    }

    /// <summary>
    /// A finish is checked through both labels, the end sound playing, the music stopped, timeScale
    /// 0 and the reset script being enabled and able to reset.
    /// </summary>
    static void AssertFinish(string finish)
    {
        Assert.Equal(finish, Label("Finish"));
        Assert.Equal("Press any key to play again", Label("FinishPressKey"));
        Assert.True(Find("Arena").GetComponent<verifyLimits>().som.isPlaying);
        Assert.False(Find("Arena").GetComponent<verifyLimits>().arenaSom.isPlaying);
        Assert.Equal(0, Time.timeScale);
        var reset = Find("Reset").GetComponent<resetGame>();
        Assert.True(reset.enabled && reset.canReset);
    }

    [Fact]
    public void PlayLoadsTheArenaFromTheMenu()
    {
        // The constructor already left the arena loaded, so the menu is loaded again first.
        Engine.Load(0);
        Wait(1);
        Assert.Null(Find("Arena"));
        Find("Play").GetComponent<playGame>().play();
        Wait(Scenes.frame);
        Assert.Null(Find("Play"));
        Assert.NotNull(Find("Arena"));
    }

    [Fact]
    public void PlayersMoveOnTheirOwnAxesCappedFromAbove()
    {
        // Expected numbers: Player1's 1 on Horizontal holds velocity (1, 0) for 50 frames, so x
        // goes from -2 to -1. Player2 ends at y 3 from 0 in 1 s, so its vertical velocity must be
        // 3 from the first frame.
        Hold("Horizontal", 1);
        Hold("Horizontal2", -2);
        Hold("Vertical2", 2);
        Wait(1);
        Assert.Equal(new Vector2(1, 0), Find("Player1").GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(new Vector2(-4, 3), Find("Player2").GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(-1, Find("Player1").transform.position.x, 3);
        Assert.Equal(3, Find("Player2").transform.position.y, 3);
    }

    [Fact]
    public void AShotMakesAWaveAtTheShooterAndSpendsACharge()
    {
        var player = Find("Player2");
        // One frame of Shot2 must give exactly one wave, parented to and placed at Player2, with
        // charges going from 3 to 2.
        Hold("Shot2", 1);
        Wait(Scenes.frame);
        var wave = Tagged("Wave").Single();
        Assert.Same(player.transform, wave.transform.parent);
        Assert.Equal(player.transform.position, wave.transform.position);
        Assert.Same(player, wave.GetComponent<spawnerPlayer>().spawner);
        Assert.Equal(2, player.GetComponent<waveShot2>().charges);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ShotsWaitForDelayWaveAndACharge_ChargesComeBackUpToMax()
    {
        var shot = Find("Player1").GetComponent<waveShot>();
        Hold("Shot1", 1);
        // Holding Shot1 for 0.5 s spends only one charge, 4.3 s more spends all three, and 11 s
        // after release they are back to 3.
        Wait(0.5f);
        Assert.Equal(2, shot.charges);
        Wait(4.3f);
        Assert.Equal(0, shot.charges);
        Assert.Empty(Tagged("Wave"));
        Hold("Shot1", 0);
        Wait(11);
        Assert.Equal(3, shot.charges);
    }

    [Fact]
    public void TheHudShowsASpriteForEachCharge()
    {
        // 0.1 s lets the HUD scripts start and place one sprite per charge.
        Wait(0.1f);
        Assert.Equal(3, Sprites("Charge2"));
        Hold("Shot2", 1);
        Wait(0.1f);
        Assert.Equal(2, Sprites("Charge2"));
        Assert.Equal(3, Sprites("Charge1"));
        // The Charge1 copies must sit on the HUDP1 slots, compared in scene order.
        Assert.Equal(Tagged("HUDP1").Select(s => s.transform.position), Engine.scene.Where(o => o.name == "Charge1(Clone)").Select(o => o.transform.position));
        Hold("Shot2", 0);
        Wait(3);
        Assert.Equal(3, Sprites("Charge2"));
    }

    [Fact]
    public void WavesGrowAndGoPastMaxLength()
    {
        Hold("Shot1", 1);
        Wait(Scenes.frame);
        Hold("Shot1", 0);
        var wave = Tagged("Wave").Single();
        Wait(0.5f);
        // The wave's scale reaches 2 after 0.5 s, and its collider radius is a tenth of that
        // scale.
        Assert.Equal(2, wave.transform.localScale.x, 3);
        Assert.Equal(wave.transform.localScale.x / 10, wave.GetComponent<CircleCollider2D>().radius);
        Wait(0.6f);
        Assert.Empty(Tagged("Wave"));
    }

    [Fact]
    public void AWaveClaimsAParticleForItsShooter()
    {
        // The particle spawner's delay is 2 s, so at 2.1 s exactly one particle exists.
        Wait(2.1f);
        var particle = Tagged("Particle").Single();
        var attract = particle.GetComponent<attractParticles>();
        // At -1.5 the particle is within reach of a wave growing from Player1 at -2.
        particle.transform.position = new Vector3(-1.5f, 0);
        Hold("Shot1", 1);
        Wait(0.5f);
        Assert.Same(Find("Player1"), attract.element);
        Assert.Same(attract.player1Sprite, particle.GetComponent<SpriteRenderer>().sprite);
        Assert.True(particle.GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void AClaimHoldsForDelayChangeAndEndsPastMaxGravDist()
    {
        Wait(2.1f);
        var particle = Tagged("Particle").Single();
        var attract = Claim(particle, -1, "Player1");
        // A second claim right after the first must not take the particle from Player1.
        attract.addParticle(Find("Player2"));
        Assert.Same(Find("Player1"), attract.element);
        Assert.Same(attract.player1Sprite, particle.GetComponent<SpriteRenderer>().sprite);
        Wait(0.5f);
        Assert.Null(attract.element);
        Assert.Same(attract.otherSprite, particle.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void ATotemPushesPlayersWithinMaxGravDist()
    {
        // At 12.1 s one totem exists. Worked number for Player1 at distance 2: the expected force
        // is (1 - 2/4) * 35 = 17.5, so one 0.02 s frame gives velocity 0.35 and a move of 0.007,
        // to x -2.007. Player2 at 4.5 must not move.
        Wait(12.1f);
        Put("Totem(Clone)", 0, 0);
        Put("Player1", -2, 0);
        Put("Player2", 4.5f, 0);
        Wait(Scenes.frame);
        Assert.Equal(-2 - (1 - 2 / 4f) * 35 * Scenes.frame * Scenes.frame, Find("Player1").transform.position.x, 5);
        Assert.Equal(4.5f, Find("Player2").transform.position.x);
    }

    [Fact]
    public void SpawnersMakeParticlesInTheirBoxAndTotemsInTheMarkersPlace()
    {
        // Particles appear at 2, 4 and 6 s, so there are none at 1.9 s and three at 6.1 s. At 10.1
        // s the marker exists without a totem, and by 12.1 s the marker is gone and the totem
        // stands where it was.
        Wait(1.9f);
        Assert.Empty(Tagged("Particle"));
        Wait(4.2f);
        Assert.Equal(3, Tagged("Particle").Length);
        Assert.All(Tagged("Particle"), p => Assert.True(Mathf.Abs(p.transform.position.x) <= 3 && Mathf.Abs(p.transform.position.y) <= 3));
        Wait(4);
        var marker = Find("TotemMarker(Clone)");
        Assert.Null(Find("Totem(Clone)"));
        Wait(2);
        Assert.Null(Find("TotemMarker(Clone)"));
        Assert.Equal(marker.transform.position, Find("Totem(Clone)").transform.position);
    }

    [Fact]
    public void TotemsShrinkAndGo_ParticlesGoOffTheArena()
    {
        // At 13.1 s the totem has shrunk to a scale of about 0.8, with a collider radius equal to
        // its scale; by 16.6 s it is gone.
        Wait(13.1f);
        var totem = Find("Totem(Clone)");
        Assert.Equal(0.8f, totem.transform.localScale.x, 1);
        Assert.Equal(totem.transform.localScale.x, totem.GetComponent<CircleCollider2D>().radius);
        Wait(3.5f);
        Assert.Null(Find("Totem(Clone)"));
        Wait(6);
        totem = Find("Totem(Clone)");
        // A near-zero scale must make the next totem go within two frames.
        totem.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        Wait(2 * Scenes.frame);
        Assert.DoesNotContain(totem, Engine.scene);
        var particle = Tagged("Particle")[0];
        // x 5.1 is past the arena's edge, so one frame must remove the particle.
        particle.transform.position = new Vector3(5.1f, 0);
        Wait(Scenes.frame);
        Assert.DoesNotContain(particle, Engine.scene);
    }

    [Fact]
    public void WallsStopShapedWavesAndLetXWavesThrough()
    {
        // Player1 and the releaser are put at y 2.2, just below the wall at y 3, so both waves
        // reach it while growing.
        Put("Player1", 0, 2.2f);
        Put("Releaser", 0, 2.2f);
        Hold("Shot1", 1);
        Hold("Fire3", 1);
        Wait(Scenes.frame);
        Hold("Shot1", 0);
        Hold("Fire3", 0);
        Assert.Equal(2, Tagged("Wave").Length);
        Wait(0.6f);
        Assert.Equal(waveTypes.X, Tagged("Wave").Single().GetComponent<waveType>().type);
    }

    [Fact]
    public void Fire3ReleasesXWavesThatClaimForNobody()
    {
        Wait(2.1f);
        var particle = Tagged("Particle").Single();
        var releaser = Find("Releaser");
        // Half a unit from the releaser; three frames of Fire3 must give three waves, all parented
        // to it.
        particle.transform.position = releaser.transform.position + new Vector3(0.5f, 0);
        Hold("Fire3", 1);
        Wait(3 * Scenes.frame);
        Assert.Equal(3, Tagged("Wave").Length);
        Assert.All(Tagged("Wave"), w => Assert.Same(releaser.transform, w.transform.parent));
        Wait(0.5f);
        var attract = particle.GetComponent<attractParticles>();
        Assert.Same(releaser, attract.element);
        Assert.Same(attract.otherSprite, particle.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheRoundTimerGivesTheWinToTheMostClaims()
    {
        // 1 s, plus 88 s in place, plus 0.9 s is 89.9 s. The claim is made then and the Finish
        // label is still empty; 0.3 s more passes 90 s.
        Wait(1);
        Assert.Equal("89.0", Label("Timer"));
        WaitInPlace(88);
        Wait(0.9f);
        Claim(Tagged("Particle")[0], -1, "Player1");
        Assert.Equal("", Label("Finish"));
        Wait(0.3f);
        Assert.Equal("0", Label("Timer"));
        AssertFinish("Player 1 wins!");
        var end = Find("Timer").GetComponent<timer>().som;
        // The end sound is stopped by hand, and one more frame checks that nothing starts it
        // again.
        end.Stop();
        Wait(Scenes.frame);
        Assert.False(end.isPlaying);
    }

    [Fact]
    public void EqualClaimsAtTheEndAreADraw()
    {
        WaitInPlace(89);
        Wait(0.9f);
        Claim(Tagged("Particle")[0], -1, "Player1");
        // One claim each at 89.9 s leaves the count equal when time runs out.
        Claim(Tagged("Particle")[1], 1, "Player2");
        Wait(0.3f);
        Assert.Equal("Anyone wins!", Label("Finish"));
    }

    [Fact]
    public void APlayerOutOfTheRingLosesTheRound()
    {
        // x 5.1 is outside the ring, so one frame removes Player1 and ends the round.
        Put("Player1", 5.1f, 0);
        Wait(Scenes.frame);
        Assert.Null(Find("Player1"));
        AssertFinish("Player 2 wins!");
    }

    [Fact]
    public void AnyKeyPlaysAgainOnlyAfterAFinish()
    {
        var arena = Find("Arena");
        Hold("Shot1", 1);
        // Shot1 is held, so Input.anyKey is true, yet the arena is not reloaded while the round is
        // on.
        Wait(0.5f);
        Assert.Same(arena, Find("Arena"));
        Assert.Equal(2, Find("Player1").GetComponent<waveShot>().charges);
        Put("Player1", -5.1f, 0);
        // The first frame ends the round; on the second the still-held Shot1 counts as a key and
        // the arena reloads. The checks run before any frame of the new arena.
        Wait(2 * Scenes.frame);
        Assert.NotSame(arena, Find("Arena"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("", Label("Finish"));
        Assert.Equal(90, Find("Timer").GetComponent<timer>().initialTime);
        Assert.Equal(-2, Find("Player1").transform.position.x);
        Assert.Equal(3, Find("Player1").GetComponent<waveShot>().charges);
    }
}
