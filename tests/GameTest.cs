/*
 * Each test runs in a new temporary working directory, so PlayerPrefs.txt starts absent and saves
 * never carry over between tests. The tests run one at a time because the engine's scene, log and
 * buttons are static. Game looks the manager up on each use, so after a restart it returns the new
 * one.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with empty PlayerPrefs in a folder of the test's own.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Engine.Log.Clear();
        Program.Start();
    }

    protected static GameManager Game => GameObject.Find("GameManager").GetComponent<GameManager>();

    protected static string[] Buttons => Engine.Buttons.Select(b => b.name).ToArray();

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Null(Program.Execute(command));
        }
    }

    protected static void Touch(string name)
    {
        // Spawn gaps are random, so it retries every 0.25 s and gives up after 80 tries, about 20
        // s of game time.
        for (int tries = 0; Program.Execute("touch " + name) != null; tries++)
        {
            Assert.True(tries < 80, "no " + name + " spawned");
            Do("wait 0.25");
        }
    }

    protected static GameObject Spawned(string name)
    {
        return Object.FindObjectsOfType(typeof(MoveOffset)).Cast<MoveOffset>().Select(m => m.gameObject).FirstOrDefault(o => o.name == name + "(Clone)");
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMesh>().text;
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name)?.GetComponent<SpriteRenderer>().enabled == true;
    }
}
