/*
 * Each builder creates its scene's objects with Make and wires script fields, either directly or
 * through Set. Templates become prefabs through Engine.Prefab, so they stay out of the frame loop
 * until a script instantiates them. SceneManager calls a builder when its scene loads, after every
 * object of the old scene has been removed, so each builder starts from an empty scene. Find and
 * Point look objects up by name among the active ones, and the first match in creation order wins.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "title" and "SampleScene" from the game's scripts, as the editor's scene files
/// would, and passes pointer events to the active object of a name. The example and the tests use it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("title", Title);
        SceneManager.Register("SampleScene", Game);
    }

    /// <summary>Calls the handlers of type T on the active object of that name, then runs a frame.</summary>
    public static bool Point<T>(string name, Action<T> handle)
    {
        GameObject target = Find(name);
        if (target == null)
            return false;
        // Every component implementing T on that one object is called, in the order the components
        // were added.
        foreach (T handler in target.GetComponents<T>())
            handle(handler);
        // No frame is running while the handlers run, so a scene load they request happens at
        // once, and this Frame already runs Start on the new scene's scripts.
        Engine.Frame();
        return true;
    }

    /// <summary>
    /// Prefabs are not in Engine.objects, so they are never found. Inactive objects and the
    /// children of inactive ones are skipped too.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    private static void Title()
    {
        GameObject title = Make("Title", 0, 3);
        title.AddComponent<TextMeshProUGUI>().text = "Fly through the asteroids";
        title.AddComponent<BouncingTitleText>().bounceHeight = 0.5f;
        GameObject intro = Make("Intro", 0, 0);
        intro.AddComponent<AudioSource>();
        intro.AddComponent<introScript>().introClip = new AudioClip("intro");
        Background();

        GameObject zoom = Make("Zoom", 0, 1);
        zoom.tag = "zoom";
        // The ship is a template only: Make registers it and Prefab takes it out again, and the
        // tests find its clone as "Ship(Clone)".
        GameObject ship = Engine.Prefab(Make("Ship", 0, 0));
        ship.layer = 3;
        ship.AddComponent<Zooming>().spawnSound = new AudioClip("spawn");
        ship.AddComponent<AudioSource>();
        ship.AddComponent<Collider2D>();
        zoom.AddComponent<shipZoom>().ship = ship;
        GameObject end = Make("Finish", 12, 1);
        end.AddComponent<Collider2D>().isTrigger = true;
        end.AddComponent<finish>();

        GameObject start = Button<StartLogic>("Start", -1, null);
        buttonScript sounds = start.AddComponent<buttonScript>();
        sounds.hoverSound = new AudioClip("buttonHover");
        sounds.clickSound = new AudioClip("buttonClick");
        Button<SettingsLogic>("Settings", -2.5f, null);
        Button<QuitLogic>("Quit", -4, null);
    }

    private static void Game()
    {
        GameObject logicObject = Make("Logic", 0, 0);
        logicObject.tag = "Logic";
        LogicScript logic = logicObject.AddComponent<LogicScript>();
        logic.scoreText = Make("Score", 0, 8).AddComponent<TextMeshProUGUI>();
        logic.scoreText.text = "0";
        logic.highscoreText = Make("Highscore", 6, 8).AddComponent<TextMeshProUGUI>();
        logic.gameOverScreen = Make("GameOver", 0, 0);
        logic.gameOverScreen.AddComponent<TextMeshProUGUI>().text = "Game Over";
        // Both buttons hang under GameOver, so deactivating it at the end hides them from Find and
        // Point until that screen is active again.
        Button<ReplayLogic>("Replay", -2, logic.gameOverScreen.transform);
        Button<MenuLogic>("Menu", -3.5f, logic.gameOverScreen.transform);
        logic.gameOverScreen.SetActive(false);

        // Template for the ship's explosions; its one animation clip lasts 0.5 s.
        GameObject explosion = Engine.Prefab(Make("Explosion", 0, 0));
        explosion.AddComponent<AudioSource>();
        explosion.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = new[] { new AnimationClip { name = "explode", length = 0.5f } },
        };
        explosion.AddComponent<destroyScript>().destroySound = new AudioClip("explosion");

        GameObject ship = Make("Ship", 0, 0);
        ship.layer = 3;
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
        ship.AddComponent<AudioSource>();
        shipScript shipScript = ship.AddComponent<shipScript>();
        shipScript.flapForce = 6f;
        shipScript.flapSound = new AudioClip("flap");
        shipScript.crashSound = new AudioClip("crash");
        shipScript.explosionPrefab = explosion;

        // Two rocks with a gap of 3 between them, and a trigger in the gap that scores a pass.
        GameObject asteroid = Make("Asteroid", 0, 0);
        asteroid.AddComponent<AsteroidMoveScript>();
        // Top spans y 1.5 to 11.5 and Bottom spans −11.5 to −1.5, leaving the gap from −1.5 to 1.5
        // that Middle's trigger fills.
        Make("Top", 0, 6.5f, asteroid.transform).AddComponent<Collider2D>().size = new Vector2(1, 10);
        Make("Bottom", 0, -6.5f, asteroid.transform).AddComponent<Collider2D>().size = new Vector2(1, 10);
        GameObject middle = Make("Middle", 0, 0, asteroid.transform);
        Collider2D gap = middle.AddComponent<Collider2D>();
        gap.size = new Vector2(0.5f, 3);
        gap.isTrigger = true;
        middle.AddComponent<AudioSource>();
        middle.AddComponent<AsteroidMiddleScript>().passSound = new AudioClip("pass");
        // Prefab runs only after the children exist, because it takes the whole subtree out of the
        // scene; the Spawner at x 12 gets it as the template to clone.
        Make("Spawner", 12, 0).AddComponent<PipeSpawnScript>().asteroid = Engine.Prefab(asteroid);

        GameObject greeting = Make("Greeting", 0, 2);
        greeting.AddComponent<TextMeshProUGUI>();
        greeting.AddComponent<AudioSource>();
        GreetScript greet = greeting.AddComponent<GreetScript>();
        greet.gameMusic = new AudioClip("music");
        greet.dialogSound = new AudioClip("dialog");
        Background();
    }

    private static void Background()
    {
        GameObject background = Make("Background", 0, 0);
        ScrollScript scroll = background.AddComponent<ScrollScript>();
        scroll.speed = 0.1f;
        Set(scroll, "bgRenderer", background.AddComponent<Renderer>());
        Make("Stars", 0, 0).AddComponent<SpriteScrollScript>();
    }

    /// <summary>A label with its AudioSource, hover and click clips, over a hidden Image on its parent.</summary>
    private static GameObject Button<T>(string label, float y, Transform parent) where T : MonoBehaviour, new()
    {
        // The label's background, placed at y under the given parent. Its Image starts disabled,
        // and the tests see hovering enable it.
        GameObject back = Make(label + "Background", 0, y, parent);
        back.AddComponent<Image>().enabled = false;
        GameObject button = Make(label, 0, 0, back.transform);
        TextMeshProUGUI text = button.AddComponent<TextMeshProUGUI>();
        text.text = label;
        button.AddComponent<AudioSource>();
        T logic = button.AddComponent<T>();
        // Each of these fields must exist on T under exactly this name, or Set fails while the
        // scene is being built.
        Set(logic, "tmpText", text);
        Set(logic, "hoverSound", new AudioClip("hover"));
        Set(logic, "clickSound", new AudioClip("click"));
        return button;
    }

    private static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        // Parent must be set first: the parent setter keeps the world position, so setting it
        // after localPosition would leave x and y as world coordinates rather than offsets from
        // the parent.
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>Sets a field as the inspector does, private serialized ones too.</summary>
    private static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
}
