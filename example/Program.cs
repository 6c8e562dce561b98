// The Unity player's part: builds the scene, runs frames at 60 a second of game time and turns
// typed commands into input. It holds no game logic.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// One frame is a sixtieth of a second of game time, about 0.0167 s; the wait command turns
    /// seconds into frames with it.
    /// </summary>
    public const float FrameTime = 1f / 60;
    /// <summary>
    /// Set by the quit command or by Application.quitting; both Main's read loop and the frame loop
    /// in Run stop on it.
    /// </summary>
    private bool m_quit;

    /// <summary>Loads the scene and runs its first frame.</summary>
    public Game(bool touch = false)
    {
        // Reset comes first so each Game starts on an empty engine; touch support is set and the
        // quitting hook added before the scene is built and stepped, so the first frame already
        // sees both.
        Engine.Reset();
        Input.touchSupported = touch;
        Application.quitting += () => m_quit = true;
        Scene.Build();
        Engine.Step(FrameTime);
    }

    public bool HasQuit => m_quit;

    /// <summary>
    /// Runs one command; every command but show and quit is followed by one frame, and wait by
    /// as many frames as its seconds take.
    /// </summary>
    public void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line does nothing and runs
        // no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        int frames = 1;
        switch (words[0])
        {
            case "click":
                // Looks only at active objects, root by root and then down each hierarchy, and
                // takes the last button with the name, so where two share a name the later one
                // wins.
                Button button = Active().Select(go => go.GetComponent<Button>()).LastOrDefault(b => b != null && b.name == words[1]);
                if (button == null)
                {
                    Console.WriteLine("no active button " + words[1]);
                    return;
                }
                button.onClick.Invoke();
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "press":
                Input.PressMouseButton();
                break;
            case "release":
                Input.ReleaseMouseButton();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Input.SetTouch(int.Parse(words[1]), new Vector2(Number(words[2]), Number(words[3])));
                break;
            case "lift":
                Input.LiftTouch(int.Parse(words[1]));
                break;
            case "wait":
                // Seconds are rounded to whole frames: wait 0.5 gives 0.5 / (1/60) = 30 frames,
                // and wait 0 gives none.
                frames = (int)Math.Round(Number(words[1]) / FrameTime);
                break;
            case "show":
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    Show(root.transform, "");
                }
                return;
            case "quit":
                m_quit = true;
                return;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }
        // Stops early if a frame quits the application.
        for (int i = 0; i < frames && !m_quit; i++)
        {
            Engine.Step(FrameTime);
        }
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static System.Collections.Generic.IEnumerable<GameObject> Active()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(root => root.GetComponentsInChildren<Transform>())
            .Select(t => t.gameObject).Where(go => go.activeInHierarchy);
    }

    /// <summary>
    /// Prints one line per object, two more spaces per level, with any Text quoted and any sprite
    /// name in brackets; an object inactive in itself is left out with all its children.
    /// </summary>
    static void Show(Transform transform, string indent)
    {
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        Console.WriteLine(indent + transform.name + (text != null ? " \"" + text.text + "\"" : "") + (image != null ? " [" + image.sprite.name + "]" : ""));
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), indent + "  ");
        }
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // --touch anywhere among the arguments turns on touch input.
        Game game = new Game(args.Contains("--touch"));
        string line;
        // Reading stops on quit or at the end of input, where ReadLine gives null.
        while (!game.HasQuit && (line = Console.ReadLine()) != null)
        {
            game.Run(line);
        }
    }
}
