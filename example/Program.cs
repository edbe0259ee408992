/*
 * Reads commands from standard input, one a line, and drives the game with them. Main registers
 * the scene builders, loads Splash, then hands each line to Run until the input ends or the
 * quitting event sets quit. Run splits the line on spaces and picks an action by its first word:
 * advance frames, send a message, click a button, press the control pad, place a pickup or print
 * the game's state. An exception from one command, such as a missing word or a number that doesn't
 * parse, is printed, and the next line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads the first scene, runs the frames and hands the player's typed input to the
/// game, one command a line, until the input ends or the game quits.
/// </summary>
public static class Host
{
    /// <summary>
    /// Checked both by the read loop and inside "wait", so a quit during a wait stops the remaining
    /// frames at once.
    /// </summary>
    static bool quit;
    /// <summary>
    /// Kept from the last "down" so that "up" hands the very same event object to OnPointerUp.
    /// </summary>
    static PointerEventData drag = new PointerEventData();
    //-------------------------------------------------------
    public static void Main()
    {
        // Must come before LoadScene, because loading looks the scene's builder up by name in the
        // table that Register fills.
        Scenes.Register();
        Application.quitting += () => quit = true;
        SceneManager.LoadScene("Splash");
        string line;
        // The quit check comes first, so no further line is read once the game has quit.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Only the message is printed. For example, "wait" alone fails on w[1] and the
                // session goes on.
                Console.WriteLine(e.Message);
            }
        }
    }
    //-------------------------------------------------------
    public static void Run(string line)
    {
        // Extra spaces give no empty words, and a blank line gives none at all.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Null in a scene without a control pad, such as Splash; "down", "up" and "tap" then
        // throw, and Main prints the message.
        PlayerUIControls pad = UnityEngine.Object.FindObjectOfType<PlayerUIControls>();
        switch (w[0])
        {
            case "wait":
                // Seconds become 60 frames each: "wait 1.5" gives Math.Round(90) = 90 frames. Each
                // frame adds 1/60 s times timeScale to game time, so at timeScale 0.5 those frames
                // cover 0.75 s.
                for (int frames = (int)Math.Round(Number(w[1]) * 60); frames > 0 && !quit; frames--) Engine.Frame();
                break;
            case "send":
                // The optional fourth word goes to the method as its argument, otherwise null. A
                // missing object is reported by Find, and ?. skips the call.
                Find(w[1])?.SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "click":
                // Invokes the listeners directly, with no pointer events.
                Find(w[1])?.GetComponent<Button>().onClick.Invoke();
                break;
            case "down":
                // "down 30 0" starts a new pointer whose delta is (30, 0).
                drag = new PointerEventData { delta = new Vector2(Number(w[1]), Number(w[2])) };
                pad.OnPointerDown(drag);
                break;
            case "up":
                pad.OnPointerUp(drag);
                break;
            case "tap":
                // A fresh event with zero delta goes through down, up and click in that order.
                PointerEventData tap = new PointerEventData();
                pad.OnPointerDown(tap);
                pad.OnPointerUp(tap);
                pad.OnPointerClick(tap);
                break;
            case "put":
                // The first word is both name and tag, and the pickup lies at y = 0. Only "Coins"
                // also gets a Coin script.
                GameObject pickup = new GameObject(w[1]) { tag = w[1] };
                pickup.transform.position = new Vector3(Number(w[2]), 0, Number(w[3]));
                pickup.AddComponent<SphereCollider>();
                if (w[1] == "Coins") pickup.AddComponent<Coin>();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
    //-------------------------------------------------------
    static float Number(string text)
    {
        // Invariant culture, so "0.5" parses with a dot whatever the system's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
    //-------------------------------------------------------
    static GameObject Find(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null) Console.WriteLine("no object named " + name);
        return obj;
    }
    //-------------------------------------------------------
    static void Show()
    {
        UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        // Lists the menus whose CanvasGroup alpha is above 0, which are the visible ones.
        if (ui != null) Console.WriteLine("menus: " + string.Join(" ", ui.MenuesCG.Where(m => m.alpha > 0).Select(m => m.name)));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
        {
            Console.WriteLine(text.name + ": " + text.text);
        }
        // A key that was never saved reads as 0.
        Console.WriteLine("totalMoney " + PlayerPrefs.GetInt("totalMoney") + ", totalScore " + PlayerPrefs.GetInt("totalScore") + ", SelectedTheme " + PlayerPrefs.GetInt("SelectedTheme"));
        GameObject player = GameObject.Find("Player");
        if (player != null) Console.WriteLine("player " + player.transform.position);
    }
}
