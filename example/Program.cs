// The host's part, in Unity's place: builds the menu (scene 0) and the arena (scene 1) in code, as their scenes
// would hold them, runs the frames, takes the player's input from standard input and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using Assets.scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Sets the invariant culture first, so float.TryParse reads "0.5" and printed numbers use a dot on
// any locale. It then registers the two scene builders, loads the menu and prints it. Each input
// line is one command: "play" asks the menu's Play object to start and runs one frame. A word with
// a number either waits that many seconds or holds an input axis at that value, and anything else
// prints the usage. After every accepted command, Scenes.Screen is printed again.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Engine.Load(0);
Console.WriteLine(Scenes.Screen());
// The loop ends at end of input, when ReadLine gives null.
for (string line; (line = Console.ReadLine()) != null;)
{
    // Empty entries are dropped, so "wait   2" with extra spaces still splits into two words.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words is ["play"])
    {
        // The null-conditional covers the whole chain, so in the arena, where no Play object
        // exists, "play" only runs the frame.
        GameObject.Find("Play")?.GetComponent<playGame>().play();
        // A scene change asked for through SceneManager.LoadScene only takes effect at the end of
        // Engine.Frame, so this one frame is what swaps the menu for the arena.
        Engine.Frame(Scenes.frame);
    }
    else if (words is [var name, var text] && float.TryParse(text, out var value))
    {
        // Any first word other than "wait" is stored as an axis name, even an unknown one; any
        // nonzero stored value still makes Input.anyKey true. A held axis stays until the same
        // name is given 0.
        if (name == "wait")
            Scenes.Wait(value, finish => Console.WriteLine($"finish \"{finish}\""));
        else
            Input.axes[name] = value;
    }
    else
    {
        // The continue skips the screen print, so bad input changes nothing.
        Console.WriteLine("usage: play | AXIS VALUE (Horizontal, Vertical, Horizontal2, Vertical2, Shot1, Shot2, Fire3; 0 releases) | wait SECONDS");
        continue;
    }
    Console.WriteLine(Scenes.Screen());
}

public static class Scenes
{
    /// <summary>
    /// 0.02 s per frame, so one simulated second is 50 frames.
    /// </summary>
    public const float frame = 1 / 50f;

    public static void Register()
    {
        // Engine.Load clears the scene before calling these builders, so each load starts from an
        // empty scene.
        SceneManager.scenes[0] = () => new GameObject("Play").AddComponent<playGame>();
        SceneManager.scenes[1] = Arena;
    }

    /// <summary>
    /// Frames run = Math.Round(seconds / frame), which rounds halves to even: 0.5 s gives 25
    /// frames, 0.01 s gives 0 and 0.03 s gives 2. A timeScale of 0 still runs the frames, but with
    /// a deltaTime of 0.
    /// </summary>
    public static void Wait(float seconds, Action<string> finishChanged = null)
    {
        for (int i = 0; i < Math.Round(seconds / frame); i++)
        {
            // The label is read around each frame, so the callback gets the new text once per
            // change; with no Finish object both reads are null and nothing fires.
            var before = Label("Finish");
            Engine.Frame(frame);
            var finish = Label("Finish");
            if (finish != before)
                finishChanged?.Invoke(finish);
        }
    }

    /// <summary>
    /// Gives null when no object has that name.
    /// </summary>
    static string Label(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    public static string Screen()
    {
        // The menu is told apart from the arena only by whether an object named Arena exists.
        if (GameObject.Find("Arena") == null)
            return "menu: Play (type play)";
        var screen = $"timer {Label("Timer")} | finish \"{Label("Finish")}\" | press \"{Label("FinishPressKey")}\" | timeScale {Time.timeScale}";
        foreach (var player in GameObject.FindGameObjectsWithTag("Player"))
        {
            var p = player.transform.position;
            // Player1 carries waveShot and Player2 carries waveShot2, so the second lookup covers
            // whichever player lacks the first.
            var charges = player.GetComponent<waveShot>()?.charges ?? player.GetComponent<waveShot2>().charges;
            // player.name[^1] is the last character, so "Player2" counts objects named
            // "Charge2(Clone)", the names Instantiate gives to copies of the HUD prefabs.
            var hud = Engine.scene.Count(o => o.name == $"Charge{player.name[^1]}(Clone)");
            screen += $"\n{player.name} at ({p.x:0.00}, {p.y:0.00}) charges {charges} hud {hud}";
        }
        // An unclaimed particle gives a null owner, so it counts in the total but under neither
        // player.
        var owners = GameObject.FindGameObjectsWithTag("Particle").Select(o => o.GetComponent<attractParticles>().element?.name).ToList();
        return screen + $"\nparticles {owners.Count} (Player1 {owners.Count(n => n == "Player1")}, Player2 {owners.Count(n => n == "Player2")})"
            + $" waves {GameObject.FindGameObjectsWithTag("Wave").Length} totems {Engine.scene.Count(o => o.GetComponent<gravity>() != null)}";
    }

    /// <summary>
    /// One end sound (not started) and one started music source are created once and handed to both
    /// verifyLimits and timer, so both refer to the same two sources.
    /// </summary>
    static void Arena()
    {
        var arena = Make("Arena", 0, 0, "Arena");
        var end = arena.AddComponent<AudioSource>();
        var music = arena.AddComponent<AudioSource>();
        music.Play();
        var limits = arena.AddComponent<verifyLimits>();
        limits.som = end;
        limits.arenaSom = music;
        var clock = Make("Timer", 0, 4.5f);
        clock.AddComponent<Text>().text = "90";
        var roundTimer = clock.AddComponent<timer>();
        roundTimer.som = end;
        roundTimer.arenaSom = music;
        Make("Finish", 0, 1).AddComponent<Text>();
        Make("FinishPressKey", 0, -1).AddComponent<Text>();
        // Reset starts disabled, so its script gets no Start or Update until something enables it.
        Make("Reset", 0, 0).AddComponent<resetGame>().enabled = false;

        var player1 = Player("Player1", -2);
        player1.AddComponent<controller>();
        var shot1 = player1.AddComponent<waveShot>();
        // Player waves get a null spawner here; only the releaser's X wave is built with its own
        // object.
        shot1.wave = Wave(waveTypes.Circle, null);
        shot1.som = player1.AddComponent<AudioSource>();
        var player2 = Player("Player2", 2);
        player2.AddComponent<Controller2>();
        var shot2 = player2.AddComponent<waveShot2>();
        shot2.wave = Wave(waveTypes.Square, null);
        shot2.som = player2.AddComponent<AudioSource>();
        for (int i = 0; i < 3; i++)
        {
            // i / 2f gives slots at x -4, -3.5, -3 for HUDP1 and 3, 3.5, 4 for HUDP2, all at y
            // 4.5.
            Make("HudSlot", -4 + i / 2f, 4.5f, "HUDP1");
            Make("HudSlot", 3 + i / 2f, 4.5f, "HUDP2");
        }
        Make("Hud1", 0, 0).AddComponent<HudOn>().spriteOn = Prefab("Charge1", "Untagged");
        Make("Hud2", 0, 0).AddComponent<Hud2On>().spriteOn = Prefab("Charge2", "Untagged");

        // As a prefab the particle is out of the scene, so the template itself never updates,
        // collides or shows up in tag searches; only its clones do.
        var particle = Prefab("Particle", "Particle");
        particle.AddComponent<Rigidbody2D>();
        particle.AddComponent<CircleCollider2D>().radius = 0.2f;
        var attract = particle.AddComponent<attractParticles>();
        attract.player1Sprite = new Sprite { name = "player 1" };
        attract.player2Sprite = new Sprite { name = "player 2" };
        attract.otherSprite = new Sprite { name = "nobody" };
        // A new particle shows otherSprite until it is claimed.
        particle.AddComponent<SpriteRenderer>().sprite = attract.otherSprite;
        particle.AddComponent<waveCollision>();
        particle.AddComponent<removeOffArena>();
        Spawner("ParticleSpawner", particle, 2);

        var totem = Prefab("Totem", "Untagged");
        totem.AddComponent<CircleCollider2D>();
        totem.AddComponent<gravity>();
        totem.AddComponent<decraseSize>().decraseSpeed = 0.2f;
        totem.AddComponent<lifeTime>();
        var marker = Prefab("TotemMarker", "Untagged");
        marker.AddComponent<spawnTotem>().totem = totem;
        // Totems come in two steps: every 10 s the spawner places a marker, and the marker's
        // spawnTotem holds the totem prefab.
        Spawner("TotemSpawner", marker, 10);

        var wallObject = Make("Wall", 0, 3);
        wallObject.AddComponent<CircleCollider2D>();
        wallObject.AddComponent<wall>();
        var releaser = Make("Releaser", 0, -3);
        releaser.AddComponent<realeseParticles>().waveX = Wave(waveTypes.X, releaser);
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        // The GameObject constructor adds the object to Engine.scene, so everything made here is
        // live at once.
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static GameObject Prefab(string name, string tag)
    {
        var o = Make(name, 0, 0, tag);
        // Removing it from the scene leaves a template that only Instantiate copies bring into
        // play.
        Engine.scene.Remove(o);
        return o;
    }

    static GameObject Player(string name, float x)
    {
        var player = Make(name, x, 0, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        return player;
    }

    static GameObject Wave(waveTypes type, GameObject spawner)
    {
        // Named by type, e.g. "WaveCircle"; the Wave tag is what Screen and the tests count.
        var wave = Prefab("Wave" + type, "Wave");
        wave.AddComponent<CircleCollider2D>().radius = 0.1f;
        wave.AddComponent<grow>();
        wave.AddComponent<spawnerPlayer>().spawner = spawner;
        wave.AddComponent<waveType>().type = type;
        return wave;
    }

    static void Spawner(string name, GameObject spawnable, float delay)
    {
        var spawner = Make(name, 0, 0).AddComponent<spawnObjects>();
        spawner.spawnableObject = spawnable;
        spawner.delay = delay;
        // Spawned objects fall within a box from -3 to 3 on both axes.
        spawner.minimalPosition = new Vector2(-3, -3);
        spawner.maxPosition = new Vector2(3, 3);
    }
}
