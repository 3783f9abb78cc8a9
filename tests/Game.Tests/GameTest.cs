using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene helper shared by all tests: a clean engine, a new game's stats, and what Unity's scene files,
// physics and keyboard would do around the scripts.
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Random.InitState(7);
        PlayerPrefs.folder = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid());
        Engine.Prefab<MainMenuScript>("Menu").RestartFloat();
        GameStatusScript.Save = GameStatusScript.Load = GameStatusScript.AddClassPoints = 0;
        GameStatusScript.Damage = GameStatusScript.timer = GameStatusScript.TotalClassPoints = 0;
        PlayerScript.ToEvent = 0;
    }

    protected static string SceneName => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static PlayerScript Player(float x = 0f)
    {
        var player = Engine.Add<PlayerScript>("Player", "Player");
        player.transform.position = new Vector3(x, 0f, 0f);
        player.AttackAPrefab = Swing("AttackA");
        player.AttackALeftPrefab = Swing("AttackALeft");
        var magic = Engine.Prefab<AttackBScript>("AttackB", "Magic");
        player.AttackBPrefab = magic.gameObject;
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

    // Unity's physics reports that `other` entered the trigger of `touched`.
    protected static void Touch(GameObject touched, GameObject other) =>
        touched.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>());

    protected static void Touch(Component touched, Component other) => Touch(touched.gameObject, other.gameObject);

    protected static void Hold(string key, float seconds)
    {
        Input.Press(key);
        Engine.Run(seconds);
        Input.Release(key);
    }

    protected static void Tap(string key) => Hold(key, 0.02f);
}
