using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene helper shared by all tests: a clean engine, a new game's stats, and what Unity's scene files,
// physics and keyboard would do around the scripts.
public abstract class GameTest
{
    protected GameTest()
    {
        NewRun();
        // A fixed seed makes drops, dummy spots and Exp rolls repeat on every run.
        Random.InitState(7);
        // A new folder per test, so a save made in one test is never seen by another.
        PlayerPrefs.folder = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid());
        Engine.Prefab<MainMenuScript>("Menu").RestartFloat();
        // These statics outlive Engine.Reset, so each test sets them back itself.
        GameStatusScript.Save = GameStatusScript.Load = GameStatusScript.AddClassPoints = 0;
        GameStatusScript.Damage = GameStatusScript.timer = GameStatusScript.TotalClassPoints = 0;
        PlayerScript.ToEvent = 0;
    }

    // A clean engine, as a new run of the game: the GameStatus kept from an earlier run is gone with it.
    protected static void NewRun()
    {
        Engine.Reset();
        // The private static outlives Engine.Reset; nulling it drops the GameStatus an earlier run
        // left there.
        typeof(GameStatusScript).GetField("gameStatusScript", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static string SceneName => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static T Add<T>(float x = 0f, string tag = "Untagged") where T : MonoBehaviour => (T)Add(typeof(T), x, tag);

    protected static MonoBehaviour Add(System.Type type, float x = 0f, string tag = "Untagged")
    {
        // Engine.Add is generic, so a type known only at run time is added through reflection,
        // named after the type.
        var script = (MonoBehaviour)typeof(Engine).GetMethod("Add").MakeGenericMethod(type).Invoke(null, new object[] { type.Name, tag });
        script.transform.position = new Vector3(x, 0f, 0f);
        return script;
    }

    /// <summary>
    /// Unity names instantiated copies with a "(Clone)" suffix.
    /// </summary>
    protected static List<GameObject> Clones(string name) => Engine.Scene.Where(g => g.name == name + "(Clone)").ToList();

    protected static bool Alive(Component c) => Engine.Scene.Contains(c.gameObject);

    protected static Transform[] Points(int count) =>
        Enumerable.Range(0, count).Select(i => Thing("Point", i).transform).ToArray();

    protected static GameObject[] Panels(int count) => Enumerable.Range(0, count).Select(i => new GameObject("Panel" + i)).ToArray();

    protected static PlayerScript Player(float x = 0f)
    {
        var player = Add<PlayerScript>(x, "Player");
        player.AttackAPrefab = Swing("AttackA");
        player.AttackALeftPrefab = Swing("AttackALeft");
        player.AttackBPrefab = Engine.Prefab<AttackBScript>("AttackB", "Magic").gameObject;
        return player;
    }

    static GameObject Swing(string name)
    {
        var swing = Engine.Prefab<AttackAScript>(name, "Sword").gameObject;
        swing.AddComponent<BoxCollider2D>();
        return swing;
    }

    // A tagged object with a collider, such as the ground or a potion.
    protected static GameObject Thing(string tag, float x = 0f)
    {
        var thing = new GameObject(tag) { tag = tag };
        thing.AddComponent<BoxCollider2D>();
        thing.transform.position = new Vector3(x, 0f, 0f);
        return thing;
    }

    // Unity's physics reports that `other` entered the trigger of `touched` (each a GameObject or a component).
    protected static void Touch(UnityEngine.Object touched, UnityEngine.Object other, string message = "OnTriggerEnter2D")
    {
        // The handler receives a Collider2D, so the other's own collider is used, or one is added
        // if it has none.
        var collider = Of(other).GetComponent<Collider2D>() ?? Of(other).AddComponent<BoxCollider2D>();
        Of(touched).SendMessage(message, collider);
    }

    static GameObject Of(UnityEngine.Object o) => o as GameObject ?? ((Component)o).gameObject;

    protected static void Hold(string key, float seconds)
    {
        Input.Press(key);
        Engine.Run(seconds);
        Input.Release(key);
    }

    // A click on a UI button, then the button's cooldown.
    protected static void Click(System.Action button)
    {
        button();
        // 0.3 s lets the button's cooldown pass before the next click.
        Engine.Run(0.3f);
    }

    protected static void Tap(string key) => Hold(key, 0.02f);
}
