/*
 * Drives the two scenes frame by frame through the same Scenes builders as the example. The game's
 * rules are checked through their visible results: object positions, label text and colours, the
 * active scene, saved highscores, and the "sound NAME" lines written to the captured console.
 * Engine, Time and PlayerPrefs are static, so each test begins by loading a scene, which clears
 * the previous test's objects. Time.frameCount keeps counting across tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs the scenes that the example builds, frame by frame.</summary>
public class GameTests : IDisposable
{
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // A fresh temporary prefs file for each test keeps saved highscores from reaching other
        // tests; Dispose deletes it.
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
        Scenes.Register();
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    private static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    private static T Get<T>(string name) => Scenes.Find(name).GetComponent<T>();
    private static void Enter(string name) => Scenes.Point<IPointerEnterHandler>(name, h => h.OnPointerEnter(new PointerEventData()));
    private static void Click(string name) => Scenes.Point<IPointerClickHandler>(name, h => h.OnPointerClick(new PointerEventData()));
    private int Played(string clip) => Regex.Matches(output.ToString(), "^sound " + clip + "$", RegexOptions.Multiline).Count;

    [Fact]
    public void StartZoomsAShipIntoTheGame()
    {
        Load("title");
        Click("Start");
        GameObject ship = Scenes.Find("Ship(Clone)");
        Assert.Equal(25f, ship.GetComponent<Rigidbody2D>().linearVelocity.x);
        // This is one frame after the click: −14 moved on by 25 × 1/60 ≈ 0.417 gives about
        // −13.583.
        Assert.Equal(-14f + 25f / 60f, ship.transform.position.x, 3);
        Engine.Run(1.2f);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);

        Load("title");
        // With Finish inactive, the clone is gone and the title scene stays, so reaching Finish is
        // what loads SampleScene.
        Scenes.Find("Finish").SetActive(false);
        Click("Start");
        Engine.Run(1.2f);
        Assert.Null(Scenes.Find("Ship(Clone)"));
        Assert.Equal("title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ButtonsRestyleAndAct()
    {
        Load("title");
        TMP_Text label = Get<TMP_Text>("Start");
        Image background = Get<Image>("StartBackground");
        Enter("Start");
        // Hovering makes the label upper case, bold and yellow and shows the background Image;
        // exiting restores all four.
        Assert.Equal(("START", FontStyles.Bold, Color.yellow, true), (label.text, label.fontStyle, label.color, background.enabled));
        Scenes.Point<IPointerExitHandler>("Start", h => h.OnPointerExit(new PointerEventData()));
        Assert.Equal(("Start", FontStyles.Normal, Color.white, false), (label.text, label.fontStyle, label.color, background.enabled));

        Click("Settings");
        Assert.Equal(Color.red, Get<TMP_Text>("Settings").color);
        Engine.Run(2f);
        Assert.Equal(Color.white, Get<TMP_Text>("Settings").color);
        Assert.Equal("title", SceneManager.GetActiveScene().name);

        bool quit = false;
        Application.quitting += () => quit = true;
        Click("Quit");
        Assert.True(quit);

        Load("SampleScene");
        LogicScript logic = Get<LogicScript>("Logic");
        logic.addScore(2);
        logic.gameOver();
        // Replay and Menu are under GameOver, which is inactive at load, so Click finds them only
        // after gameOver has shown that screen.
        Engine.Frame();
        Click("Replay");
        // Replay builds the scene anew, so Logic holds a new LogicScript whose score is 0.
        Assert.NotSame(logic, Get<LogicScript>("Logic"));
        Assert.Equal(0, Get<LogicScript>("Logic").playerScore);
        Get<LogicScript>("Logic").gameOver();
        Engine.Frame();
        Click("Menu");
        Assert.Equal("title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GreetingTypesReadyThenGoThenHides()
    {
        Load("SampleScene");
        TMP_Text greeting = Get<TMP_Text>("Greeting");
        AudioSource music = Get<AudioSource>("Greeting");
        Assert.Equal("R", greeting.text);
        Assert.Equal((0.5f, true, true), (music.volume, music.loop, music.isPlaying));
        Engine.Run(0.5f);
        Assert.Equal("Ready?", greeting.text);
        Engine.Run(1.5f);
        Assert.Equal("GO!", greeting.text);
        Engine.Run(1.2f);
        Assert.False(greeting.enabled);

        Get<LogicScript>("Logic").gameOver();
        Engine.Frame();
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void ShipGlidesInFlapsAndCrashesOnce()
    {
        Load("SampleScene");
        GameObject ship = Scenes.Find("Ship");
        Rigidbody2D body = ship.GetComponent<Rigidbody2D>();
        // The ship starts kinematic at x −12; after about 3 s it has glided in to near −3 and is
        // no longer kinematic.
        Assert.Equal((-12f, true), (ship.transform.position.x, body.isKinematic));
        Engine.Run(3.05f);
        Assert.InRange(ship.transform.position.x, -3f, -2.7f);
        Assert.False(body.isKinematic);
        Input.Press(KeyCode.Space);
        Engine.Frame();
        // Bodies move before Update in each frame, so a flap set in Update shows as exactly (0, 6)
        // at the frame's end, before gravity acts on it.
        Assert.Equal((0f, 6f), (body.linearVelocity.x, body.linearVelocity.y));

        ship.transform.position = new Vector3(-3, 10.5f, 0);
        Input.Press(KeyCode.Space);
        Engine.Frame();
        Assert.NotNull(Scenes.Find("GameOver"));
        Assert.Null(Scenes.Find("Ship"));
        Engine.Frame();
        // Two Space presses give one flap sound, and crash and explosion sound once each. The
        // extra Frame lets the explosion clone, created during the crash frame, run its Start.
        Assert.Equal((1, 1, 1), (Played("flap"), Played("crash"), Played("explosion")));

        Load("SampleScene");
        Vector3 at = Scenes.Find("Ship").transform.position;
        // Two rocks overlap the new ship in one frame. The totals of two crash sounds and a single
        // explosion show that the second hit in that frame adds nothing.
        new GameObject("Rock").AddComponent<Collider2D>().transform.position = at;
        new GameObject("Rock").AddComponent<Collider2D>().transform.position = at;
        Engine.Frame();
        Assert.Equal(2, Played("crash"));
        Assert.Single(Engine.objects, o => o.name == "Explosion(Clone)");
    }

    [Fact]
    public void AsteroidsSpawnDriftAndGo()
    {
        Load("SampleScene");
        Scenes.Find("Ship").SetActive(false);
        Engine.Run(5.1f);
        GameObject asteroid = Scenes.Find("Asteroid(Clone)");
        Assert.InRange(asteroid.transform.position.y, -3.5f, 3.5f);
        float x = asteroid.transform.position.x;
        Engine.Frame();
        Assert.Equal(x - 0.1f, asteroid.transform.position.x, 3);
        // One frame takes it from −29.95 to −30.05, after which it is expected to be gone.
        asteroid.transform.position = new Vector3(-29.95f, 0, 0);
        Engine.Frame();
        Assert.Null(Scenes.Find("Asteroid(Clone)"));

        // The template is changed and clones copy its fields, so the next asteroid has speed 0;
        // with a warning, it moves at 5 per second instead.
        Get<PipeSpawnScript>("Spawner").asteroid.GetComponent<AsteroidMoveScript>().moveSpeed = 0;
        Engine.Run(5f);
        asteroid = Scenes.Find("Asteroid(Clone)");
        Assert.Contains("Defaulting to 5.", output.ToString());
        x = asteroid.transform.position.x;
        Engine.Frame();
        Assert.Equal(x - 5f / 60f, asteroid.transform.position.x, 3);
        Get<LogicScript>("Logic").gameOver();
        Engine.Frame();
        Assert.Null(Scenes.Find("Asteroid(Clone)"));
    }

    [Fact]
    public void PassesScoreAndBeatenHighscoresAreKept()
    {
        PlayerPrefs.SetInt("Highscore", 5);
        Load("SampleScene");
        GameObject prefab = Get<PipeSpawnScript>("Spawner").asteroid;
        LogicScript logic = Get<LogicScript>("Logic");
        UnityEngine.Object.Instantiate(prefab, Scenes.Find("Ship").transform.position, Quaternion.identity);
        Engine.Run(0.1f);
        Assert.Equal(("1", 1), (logic.scoreText.text, Played("pass")));

        GameObject probe = new GameObject("Probe");
        probe.AddComponent<Rigidbody2D>().gravityScale = 0;
        probe.AddComponent<Collider2D>();
        probe.transform.position = new Vector3(5, 0, 0);
        UnityEngine.Object.Instantiate(prefab, probe.transform.position, Quaternion.identity);
        Engine.Frame();
        Assert.Equal(1, logic.playerScore);
        // A score of 1 does not beat the saved 5, which stays and is shown.
        Assert.Equal((5, "Highscore: 5"), (PlayerPrefs.GetInt("Highscore", 0), logic.highscoreText.text));

        logic.addScore(5);
        // A score of 6 beats 5 and is saved at once, and the reloaded scene shows it.
        Assert.Equal(6, PlayerPrefs.GetInt("Highscore", 0));
        logic.restartGame();
        Engine.Frame();
        Assert.Equal("Highscore: 6", Get<TMP_Text>("Highscore").text);
    }

    [Fact]
    public void ExplosionSoundsThenGoesAfterItsClip()
    {
        Load("SampleScene");
        UnityEngine.Object.Instantiate(Get<shipScript>("Ship").explosionPrefab, Vector3.left, Quaternion.identity);
        new GameObject("Bare").AddComponent<destroyScript>();
        // The explosion, with its 0.5 s clip, lasts between 0.45 and 0.55 s. A bare destroyScript
        // with no Animator lasts between 0.95 and 1.05 s.
        Engine.Run(0.45f);
        Assert.Equal(1, Played("explosion"));
        Assert.NotNull(Scenes.Find("Explosion(Clone)"));
        Engine.Run(0.1f);
        Assert.Null(Scenes.Find("Explosion(Clone)"));
        Engine.Run(0.4f);
        Assert.NotNull(Scenes.Find("Bare"));
        Engine.Run(0.1f);
        Assert.Null(Scenes.Find("Bare"));
    }

    [Fact]
    public void BackgroundsScrollAndTitleBounces()
    {
        // No Frame has run yet, so Stars is moved to y 2 before its Start. After the wrap below,
        // its y is back to 2 rather than the 5 set just before.
        SceneManager.LoadScene("title");
        Scenes.Find("Stars").transform.position = new Vector3(0, 2, 0);
        Engine.Run(1f);
        Assert.Equal(0.1f, Get<Renderer>("Background").material.mainTextureOffset.x, 2);
        Transform stars = Scenes.Find("Stars").transform;
        stars.position = new Vector3(-20.99f, 5, 0);
        Engine.Frame();
        Assert.Equal((19f, 2f), (stars.position.x, stars.position.y));

        Transform title = Scenes.Find("Title").transform;
        // Over 200 frames, about 3.3 s, the title stays within 0.5 of y 3 and swings by more than
        // 0.5.
        float[] heights = Enumerable.Range(0, 200).Select(_ => { Engine.Frame(); return title.position.y; }).ToArray();
        Assert.All(heights, y => Assert.InRange(y, 2.5f, 3.5f));
        Assert.True(heights.Max() - heights.Min() > 0.5f);
    }

    [Fact]
    public void IntroAndButtonSoundsPlay()
    {
        Load("title");
        Enter("Start");
        Click("Start");
        Assert.Equal((1, 1, 1), (Played("intro"), Played("buttonHover"), Played("buttonClick")));
    }
}
