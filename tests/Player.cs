/*
 * Serves as the base for the tests. It sends console output to a buffer, points the game's prefs
 * at an unused temp path through an environment variable, and calls Engine.Reset before each test.
 * Tests call Start to build a Game, Run to feed it script lines in order, Output to drain the log,
 * and Find to look up active objects by name. Dispose restores the console and deletes the prefs
 * file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with the prefs in a fresh temporary file, and keeps what
/// it writes.
/// </summary>
public abstract class Player : IDisposable
{
    private readonly StringWriter m_output = new StringWriter();
    private readonly TextWriter m_console = Console.Out;
    protected readonly string PrefsFile = Path.GetTempFileName();
    protected Game Game;

    protected Player()
    {
        // GetTempFileName creates the file, so deleting it leaves a unique unused path and the
        // game starts with no saved prefs.
        File.Delete(PrefsFile);
        Environment.SetEnvironmentVariable("AIRHOCKEY_PREFS", PrefsFile);
        // Console.SetOut is process-wide, which is why test parallelization is disabled for the
        // assembly.
        Console.SetOut(m_output);
        Engine.Reset();
    }

    protected void Start(bool touch = false)
    {
        Game = new Game(touch);
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Run(line);
        }
    }

    /// <summary>What was written since the last call.</summary>
    protected string Output()
    {
        string text = m_output.ToString();
        // Clearing the buffer makes each call return only text written since the previous call.
        m_output.GetStringBuilder().Clear();
        return text;
    }

    protected static GameObject Find(string name)
    {
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                // Inactive objects are skipped, so a hidden popup or puck reads as null. The first
                // match in root order is returned.
                if (t.name == name && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Throws if no active LevelDefault(Clone) exists, because Find then returns null.
    /// </summary>
    protected static LevelEngineAir Level => Find("LevelDefault(Clone)").GetComponent<LevelEngineAir>();

    protected static Vector3 Position(string name) => Find(name).transform.position;

    public void Dispose()
    {
        Console.SetOut(m_console);
        File.Delete(PrefsFile);
    }
}
