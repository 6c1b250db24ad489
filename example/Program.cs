// Plays Unity's part for src/Assets: builds SampleScene, runs frames, turns commands into clicks and physics.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
    /// <summary>
    /// Printed once at start, and returned by Do for any unknown command or one whose argument
    /// fails its check.
    /// </summary>
    const string Commands = "commands: hp, time, restart, quit, hit N (1 to 3), drop, out, wait S";
    /// <summary>
    /// The order must match the buttons array: Do checks indexes 0, 1 and 4, Load hides 4 and 5,
    /// and the output lists the active names in this order.
    /// </summary>
    static readonly string[] ButtonNames = { "hpModeButton", "timeModeButton", "hpLeapButton", "timeLeapButton", "restartButton", "restartLeapButton" };
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    Game game;
    MonoBehaviour[] scripts;
    TMP_Text[] texts;
    GameObject[] buttons;

    public Host()
    {
        // Loading SampleScene through SceneManager rebuilds every object and injected field; any
        // other scene name is ignored.
        SceneManager.loader = scene => { if (scene == "SampleScene") Load(); };
        // A fixed step, so each Update call stands for 0.1 s of game time.
        Time.deltaTime = 0.1f;
        Load();
    }

    public static void Main()
    {
        Console.WriteLine(Commands);
        var host = new Host();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Console.WriteLine(host.Do(line));
    }

    void Load()
    {
        game = Spawn<Game>(1);
        scripts = new MonoBehaviour[] { game, Spawn<Target>(0), Spawn<Target>(0), Spawn<Target>(0) };
        // Target i gets score i and hp i - 1, so target 3 is worth score 3 and hp 2.
        for (int i = 1; i < 4; i++)
        {
            Set(scripts[i], "ball", game);
            Set(scripts[i], "score", i);
            Set(scripts[i], "hp", i - 1);
        }
        // Set returns the value it stored, so texts and buttons hold the same objects that Game
        // writes to.
        texts = new[] { "hpText", "scoreText", "gameOverText" }.Select(name => Set(game, name, new TMP_Text())).ToArray();
        buttons = ButtonNames.Select(name => Set(game, name, new GameObject())).ToArray();
        buttons[4].SetActive(false);
        buttons[5].SetActive(false);
        // Start runs only after every field is injected, on the game before the targets.
        foreach (var script in scripts) Call(script, "Start");
    }

    public string Do(string command)
    {
        var words = command.Split(' ');
        // By default one frame runs after every command; a wait whose number parses replaces this.
        float seconds = 0.1f;
        switch (words[0])
        {
            case "hp": if (buttons[0].activeSelf) game.HpMode(); break;
            case "time": if (buttons[1].activeSelf) game.TimeMode(); break;
            case "restart": if (buttons[4].activeSelf) game.Restart(); break;
            case "quit": game.end(); break;
            // Tilts target N by 100 degrees about x; an N outside 1 to 3 falls through to the
            // default.
            case "hit" when words.Length == 2 && int.TryParse(words[1], out int n) && n >= 1 && n <= 3:
                scripts[n].transform.rotation = Quaternion.Euler(100, 0, 0);
                break;
            case "drop": game.transform.position = new Vector3 { y = -2 }; break;
            case "out": Call(game, "OnCollisionEnter", new Collision { gameObject = new GameObject { tag = "out" } }); break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], out seconds): break;
            default: return Commands;
        }
        // The frame count is round(seconds × 10), so wait 1 runs 10 Updates and wait 30 runs 300.
        for (int frame = 0; frame < Math.Round(seconds * 10); frame++)
            foreach (var script in scripts.Where(script => script.gameObject.activeSelf)) Call(script, "Update");
        return string.Join(" | ", texts.Select(text => text.text)
            .Append(string.Join(" ", ButtonNames.Where((name, i) => buttons[i].activeSelf)))).Replace('\n', ' ');
    }

    static T Spawn<T>(float y) where T : MonoBehaviour, new()
    {
        var gameObject = new GameObject();
        gameObject.transform.position = new Vector3 { y = y };
        gameObject.AddComponent<Rigidbody>();
        return gameObject.AddComponent<T>();
    }

    static T Set<T>(object script, string field, T value)
    {
        // Reaches private fields too; for an unknown field name GetField returns null and SetValue
        // throws.
        script.GetType().GetField(field, Members).SetValue(script, value);
        return value;
    }

    static void Call(object script, string method, params object[] arguments) =>
        script.GetType().GetMethod(method, Members).Invoke(script, arguments);
}
