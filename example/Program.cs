/*
 * Main starts the game and prints the screen, then for each input line echoes it, runs Execute,
 * prints any refusal and prints the screen again until input ends. Start is kept apart because the
 * tests call it too, also to restart with the saved PlayerPrefs. Game time moves only through
 * Engine.Frame with the fixed FrameTime step, so each command maps to a known number of frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: loads the scene "Game", runs its frames and reads a player's commands
/// from standard input, printing the screen after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// 1/32 s is exact in binary, so 32 frames add up to exactly one second.
    /// </summary>
    public const float FrameTime = 1f / 32;

    public static void Main()
    {
        Start();
        Print();
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + command);
            string refusal = Execute(command);
            if (refusal != null)
            {
                Console.WriteLine(refusal);
            }
            Print();
        }
    }

    public static void Start()
    {
        GameScene.Register();
        Application.LoadLevel("Game");
        // This first frame runs every Start and the first OnGUI, which fills Engine.Buttons so the
        // menu can be printed and clicked.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one command; returns why it was refused, or null.
    /// </summary>
    public static string Execute(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int number = 1;
        float seconds;
        if (words.Length >= 2 && words.Length <= 3 && words[0] == "click" && (words.Length == 2 || int.TryParse(words[2], out number)))
        {
            // Buttons holds the last frame's buttons, so "click Buy 3" needs three Buy buttons on
            // screen; an N below 1 is refused too.
            if (Engine.Buttons.Count(b => b.name == words[1]) < number || number < 1)
            {
                return "no button " + words[1] + " " + number + " on this screen";
            }
            Engine.Click(words[1], number);
            // The click is taken during the first frame's OnGUI. The second frame lets a level
            // loaded by that click run its Start, and it redraws the new screen's buttons before
            // Print.
            Engine.Frame(FrameTime);
            Engine.Frame(FrameTime);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // The frame count is seconds / FrameTime rounded: "wait 0.25" runs 8 frames and "wait
            // 0.01" runs none.
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            {
                Engine.Frame(FrameTime);
            }
        }
        else if (words.Length == 2 && words[0] == "touch")
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            // Clones are named like "Carrot(Clone)", so the word is matched as a prefix. The first
            // match in scene order is the oldest live object, and the player itself is skipped.
            Collider2D touched = Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
                .FirstOrDefault(c => c.gameObject != player && c.gameObject.name.StartsWith(words[1], StringComparison.Ordinal));
            if (touched == null)
            {
                return "nothing named " + words[1] + " to touch";
            }
            Engine.Touch(player, touched.gameObject);
            Engine.Frame(FrameTime);
        }
        else
        {
            return "unknown command: " + command + " (click STYLE [N], wait SECONDS, touch NAME)";
        }
        return null;
    }

    private static void Print()
    {
        Console.WriteLine("buttons: " + string.Join(", ", Engine.Buttons.Select(b => b.normal.background == null ? b.name : b.name + " (" + b.normal.background.name + ")")));
        Console.WriteLine("texts: " + string.Join(", ", Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>()
            .Where(t => t.GetComponent<MeshRenderer>().enabled).Select(t => t.gameObject.name + " \"" + t.text + "\"")));
        Console.WriteLine("sprites: " + string.Join(", ", Object.FindObjectsOfType(typeof(SpriteRenderer)).Cast<SpriteRenderer>()
            .Where(s => s.enabled).Select(s => s.transform.localScale.x == 1 ? s.gameObject.name : s.gameObject.name + " width " + s.transform.localScale.x.ToString(CultureInfo.InvariantCulture))));
        foreach (string line in Engine.Log)
        {
            Console.WriteLine("log: " + line);
        }
        Engine.Log.Clear();
    }
}
