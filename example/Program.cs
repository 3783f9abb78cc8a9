// Plays the opening of the game on the Unity stand-in. It does Unity's part and no more: it builds each scene
// as the game loads it (Unity would build it from the scene file), keeps the player's ground check and sword
// spawn point with the player (Unity's parenting), reports contacts (Unity's physics) and plays as a player
// would. Art is left to blank placeholders. Exits 0 when the enemy of Room0 is defeated.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the opening through the scene-loaded handler: each load calls Build, which creates that
/// scene's objects and, for Room0, stores the player, feet and enemy in the static fields. Main
/// then drives play through Until, which calls Frame every 0.02 s of game time. Frame moves the
/// feet and spawn points with the player, sends the ground contacts, then steps the engine. Touch
/// stands in for physics contacts, and Main's exit code is 0 or, through Fail, 1.
/// </summary>
static class Program
{
    /// <summary>
    /// Null until Room0 is built; Frame tests the player for null so it can run during the earlier
    /// scenes.
    /// </summary>
    static PlayerScript player;
    static CheckGround feet;
    static EnemyAScript enemy;
    /// <summary>
    /// Created once for the whole run; its "Ground" tag and the collider added in Main are what
    /// Touch hands to the feet's trigger messages.
    /// </summary>
    static readonly GameObject ground = new GameObject("Ground") { tag = "Ground" };

    static int Main()
    {
        // Touch passes GetComponent<Collider2D>() of the other object, and BoxCollider2D derives
        // from Collider2D, so this collider is what is passed.
        ground.AddComponent<BoxCollider2D>();
        Engine.Reset();
        // Subscribed before the first LoadScene so that the Advisor scene is built by the same
        // handler as the later scenes.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("Scene loaded: " + scene.name);
            Build(scene.name);
        };
        SceneManager.LoadScene("Advisor");
        Engine.Step();

        // Until gives up after about 250 frames of 0.02 s (5 seconds), and Fail turns that into
        // exit code 1.
        if (!Until(() => SceneName == "MainMenu", 5f)) return Fail("the main menu never came");
        Engine.Run(1f);
        Console.WriteLine("Clicking Start");
        // First throws if no scene object carries a MainMenuScript.
        Engine.Scene.Select(g => g.GetComponent<MainMenuScript>()).First(m => m != null).StartGameButton();
        if (!Until(() => SceneName == "Room0", 15f)) return Fail("Room0 never came");

        // Read before the fight so the final check can compare the gain with the enemy's Exp.
        float expBefore = GameStatusScript.Exp;
        // The player starts on the ground, so the feet get the contact that physics would report.
        Touch(feet.gameObject, ground);
        Console.WriteLine($"The player walks right from x {player.transform.position.x:0.00} to the enemy at x {enemy.transform.position.x:0.00}");
        Input.Press("right");
        // Its result is ignored: if the player has not come within 1.5 units of the enemy after 5
        // seconds, the jump and the swings still follow.
        Until(() => Vector2.Distance(player.transform.position, enemy.transform.position) < 1.5f, 5f);
        Input.Release("right");

        Console.WriteLine("The player jumps");
        // Pressed for a single Frame and then released, so the jump key is held for one frame
        // only.
        Input.Press("x");
        Frame();
        Input.Release("x");
        float peak = 0f;
        // Frame sends the exit message once the player rises while grounded, so this waits for
        // that first.
        Until(() => !CheckGround.isGrounded, 0.5f);
        // Keeps the highest y until Frame snaps the player back to y 0 and reports the landing.
        Until(() =>
        {
            peak = Math.Max(peak, player.transform.position.y);
            return CheckGround.isGrounded;
        }, 3f);
        Console.WriteLine($"The player lands, after a jump {peak:0.00} high");

        Console.WriteLine("The player swings the sword");
        Input.Press("z");
        // HashSet.Add returns false for an object already seen, so each sword object is checked
        // once. A swing that is more than 1.5 units away when first seen is never checked again,
        // even if it later comes closer.
        var reported = new HashSet<GameObject>();
        bool defeated = Until(() =>
        {
            // ToList takes a copy first, so every new sword is marked before any Touch runs.
            foreach (var swing in Engine.Scene.Where(g => g.tag == "Sword" && reported.Add(g)).ToList())
                if (Vector2.Distance(swing.transform.position, enemy.transform.position) < 1.5f)
                {
                    Console.WriteLine($"A swing hits the enemy (HP {enemy.actualHP} of {enemy.maxHP})");
                    Touch(enemy.gameObject, swing);
                }
            // The enemy counts as defeated only once its object has left the scene.
            return !Engine.Scene.Contains(enemy.gameObject);
        }, 10f);
        Input.Release("z");
        if (!defeated) return Fail("the enemy was not defeated");

        Console.WriteLine("The enemy is defeated");
        Console.WriteLine($"HP {GameStatusScript.Health}, MP {GameStatusScript.Magic}, Exp {GameStatusScript.Exp}, " +
                          $"TotalExp {GameStatusScript.TotalExp}, ClassPoints {GameStatusScript.ClassPoints}");
        // The gain must be exact: with Exp 10 before the fight and an enemy worth 5, Exp must now
        // be 15.
        return GameStatusScript.Exp == expBefore + enemy.Exp ? 0 : Fail("the enemy's Exp was not gained");
    }

    static string SceneName => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Scene names not listed here build nothing.
    /// </summary>
    static void Build(string scene)
    {
        switch (scene)
        {
            case "Advisor":
                Engine.Add<AdvisorScript>("Advisor");
                Engine.Add<GameStatusScript>("GameStatus");
                Engine.Add<MusicScript>("Music", "MusicBG");
                break;
            case "MainMenu":
                Engine.Add<MainMenuScript>("MainMenu");
                break;
            case "IntroScene":
                Engine.Add<IntroScript>("Intro");
                Engine.Add<TransitionScript>("Transition");
                break;
            case "Room0":
                player = Engine.Add<PlayerScript>("Player", "Player");
                // The three attack prefabs are wired by hand, as a scene file would wire them.
                player.AttackAPrefab = Prefab<AttackAScript>("AttackA", "Sword");
                player.AttackALeftPrefab = Prefab<AttackAScript>("AttackALeft", "Sword");
                player.AttackBPrefab = Prefab<AttackBScript>("AttackB", "Magic");
                feet = Engine.Add<CheckGround>("CheckGround");
                Engine.Add<TransitionScript>("Transition");
                enemy = Engine.Add<EnemyAScript>("EnemyA", "Enemy");
                // The enemy stands six units to the right on the line y 0, which is where Frame
                // lands the player.
                enemy.transform.position = new Vector3(6f, 0f, 0f);
                break;
        }
    }

    /// <summary>
    /// The collider lets a spawned sword be passed to Touch as the other side of a contact.
    /// </summary>
    static GameObject Prefab<T>(string name, string tag) where T : MonoBehaviour
    {
        var prefab = Engine.Prefab<T>(name, tag).gameObject;
        prefab.AddComponent<BoxCollider2D>();
        return prefab;
    }

    // One frame, with what Unity's parenting and physics would do around it.
    static void Frame()
    {
        // Skipped before Room0 and after the player's object has left the scene.
        if (player != null && Engine.Scene.Contains(player.gameObject))
        {
            var at = player.transform.position;
            feet.transform.position = at;
            // The spawn point sits one unit ahead on the facing side: a player at x 2 facing left
            // gets x 1.
            player.SpawnAttackA.position = at + new Vector3(PlayerScript.faceLeft ? -1f : 1f, 0f, 0f);
            player.SpawnAttackB.position = player.SpawnAttackA.position;
            // A grounded player moving upward has just jumped, so the feet are told that they left
            // the ground.
            if (CheckGround.isGrounded && player.rb2D.velocity.y > 0f)
                Touch(feet.gameObject, ground, "OnTriggerExit2D");
            // A falling player at or below y 0 is put back on the ground: y -0.1 with speed y -3
            // becomes y 0 with speed y 0, followed by an enter message.
            if (!CheckGround.isGrounded && at.y <= 0f && player.rb2D.velocity.y < 0f)
            {
                player.transform.position = new Vector3(at.x, 0f, at.z);
                player.rb2D.velocity = new Vector2(player.rb2D.velocity.x, 0f);
                Touch(feet.gameObject, ground);
            }
        }
        // Stepped after the positions are corrected, so the scripts see the moved feet and spawn
        // points in this frame.
        Engine.Step();
    }

    static bool Until(Func<bool> done, float seconds)
    {
        // 0.02 s per frame, so 5 seconds gives about 250 frames. Floating-point rounding can add
        // one more.
        for (float t = 0f; t < seconds; t += 0.02f)
        {
            if (done()) return true;
            Frame();
        }
        // Checked once more after the last frame, so a condition met on that frame still counts.
        return done();
    }

    /// <summary>
    /// Any message other than the default enter message must be named by the caller, as Frame does
    /// for the exit.
    /// </summary>
    static void Touch(GameObject touched, GameObject other, string message = "OnTriggerEnter2D") =>
        touched.SendMessage(message, other.GetComponent<Collider2D>());

    /// <summary>
    /// Prints the reason and returns 1 as the process exit code.
    /// </summary>
    static int Fail(string why)
    {
        Console.WriteLine("Failed: " + why);
        return 1;
    }
}
