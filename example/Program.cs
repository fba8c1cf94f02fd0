/*
 * Drives the game from standard input. Each scene load rebuilds a fixed set of objects for that
 * build index. Each typed line becomes held axes, a pressed button, a run of 60 fps frames, a
 * contact between the player and a named object, a message to the UI object, or a printed status
 * line. Main resets the static engine state and loads scene 0, then hands each line to Do until
 * input ends or the application quits; Do returns false for anything it cannot carry out, and Main
 * prints that line after "cannot:". Build runs inside LoadScene through the sceneLoaded event, so
 * every scene change empties the object list and refills it at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays Unity's part: builds the scenes and turns typed lines into input, contacts, clicks and frames.
public static class Program
{
    /// <summary>
    /// Set only by the Application.quitting handler and cleared at the start of Main, so a quit
    /// ends the read loop before the next line is taken.
    /// </summary>
    static bool quit;

    /// <summary>
    /// A static constructor runs once per process, so the two handlers are attached once even when
    /// Main is called again and again, as the tests do.
    /// </summary>
    static Program()
    {
        SceneManager.sceneLoaded += Build;
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        // The engine starts fresh, at the main menu.
        quit = false;
        // Makes float.TryParse in Do and the F2 formatting in Pair use a dot as the decimal
        // separator whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Time.timeScale = 1;
        // Input.held is static and outlives a previous run of Main, so keys held in that run would
        // otherwise still be held here.
        Input.held.Clear();
        // Calls Build synchronously through sceneLoaded, so the menu's UI object exists before the
        // first line is read.
        SceneManager.LoadScene(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (!Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine("cannot: " + line);
            }
        }
    }

    // Build order: 0 main menu, 1-3 levels, 4 how to play, 5 ending.
    static void Build(Scene scene)
    {
        int index = scene.buildIndex;
        var ui = new GameObject("UI");
        // Scene 0 gets only the menu script and nothing to play.
        if (index == 0)
        {
            ui.AddComponent<MainMenu>();
            return;
        }
        // Indexes 4 and 5 both get only the back-to-menu script; indexes 1 to 3 fall through to a
        // full level.
        if (index > 3)
        {
            ui.AddComponent<backtoMenu>();
            return;
        }
        var panel = new GameObject("PanelPause");
        // Starts hidden, so show reports paused false until a pause click activates it.
        panel.SetActive(false);
        ui.AddComponent<GameManager>().panelPause = panel;
        new GameObject("Darah").AddComponent<Text>().gameObject.AddComponent<Darah>();
        new GameObject("ScoreDiamon").AddComponent<Text>().gameObject.AddComponent<ScoreDiamon>();

        // All level objects sit on the ground line y = 0 except the enemy at (10, 5), which the
        // stub's Step keeps aloft because its gravityScale is 0.
        var player = Place("Player", 0, 0);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Player>();
        Place("Diamon", 3, 0).AddComponent<Diamon>();
        Place("Saw", 6, 0);
        var enemy = Place("Enemy1", 10, 5);
        var body = enemy.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.drag = 1.5f;
        enemy.AddComponent<Seeker>();
        enemy.AddComponent<EnemyAI>().target = player.transform;
        // Levels 1 and 2 end in NextLevel and level 3 ends in END, both at x = 12.
        if (index < 3)
        {
            Place("NextLevel", 12, 0).AddComponent<NextLevel>();
        }
        else
        {
            Place("END", 12, 0).AddComponent<END>();
        }
    }

    // An object the player can touch.
    static GameObject Place(string name, float x, float y)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector2(x, y);
        o.AddComponent<Collider2D>();
        return o;
    }

    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static bool Do(string[] words)
    {
        var player = Find("Player");
        // The last word may be a command or a number, so other is null unless it names an existing
        // object; only the touch case uses it.
        var other = Find(words.LastOrDefault());
        switch (words.FirstOrDefault())
        {
            case "hold":
                var held = new Dictionary<string, float>();
                foreach (var word in words.Skip(1))
                {
                    // A bare word counts as a key held at 1, so "hold Horizontal=1 LeftShift"
                    // gives Horizontal 1 and LeftShift 1. A second "=" or an unparsable value
                    // rejects the whole line.
                    var pair = (word.Contains('=') ? word : word + "=1").Split('=');
                    if (pair.Length != 2 || !float.TryParse(pair[1], out float value))
                    {
                        return false;
                    }
                    held[pair[0]] = value;
                }
                // Replaces rather than merges, so "hold" with no words releases everything.
                Input.held = held;
                return true;
            case "press" when words.Length == 2:
                Input.pressed.Add(words[1]);
                return true;
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int frames):
                for (int i = 0; i < frames; i++)
                {
                    // Each step is a fixed 1/60 s, which the stub's Frame then scales by
                    // Time.timeScale.
                    Engine.Frame(1 / 60f);
                }
                return true;
            case "touch" when player != null && other?.GetComponent<Collider2D>() != null:
                // Runs Start on scripts not yet started, so a touch before any frame still finds
                // initialised state.
                Engine.StartScripts();
                // The same contact is delivered both ways: as a collision to the touched object
                // naming the player, and as a trigger to the player carrying the touched object's
                // collider.
                other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
                player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                return true;
            case "click" when words.Length == 2:
                // Returns false when no script on the UI object declares that method, so Main
                // prints the line as cannot.
                return Find("UI").SendMessage(words[1]);
            case "show" when words.Length == 1:
                // Prints space-separated name and value pairs after "scene N"; on a scene without
                // a player, only the scene pair is printed.
                Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + (player == null ? "" : Level(player)));
                return true;
        }
        return false;
    }

    static string Level(GameObject player)
    {
        var body = player.GetComponent<Rigidbody2D>();
        // Lists the parameters that are currently true, or a single "-" when none is.
        var set = player.GetComponent<Animator>().parameters.Where(p => p.Value).Select(p => p.Key).DefaultIfEmpty("-");
        return $" player {Pair(body.position)} velocity {Pair(body.velocity)} facing {(player.transform.localScale.x < 0 ? "left" : "right")}"
            + $" anim {string.Join(",", set)} health {Find("Darah").GetComponent<Text>().text} score {Find("ScoreDiamon").GetComponent<Text>().text}"
            + $" enemy {Pair(Find("Enemy1").transform.position)} paused {(Find("PanelPause").activeSelf ? "true" : "false")}";
    }

    /// <summary>
    /// Two decimals, comma-joined, for example "4.00,0.00", which the tests compare as text.
    /// </summary>
    static string Pair(Vector2 v) => $"{v.x:F2},{v.y:F2}";
}
