// The host's part of Unity, written here instead of scene files: the Boot and Game scenes, and the
// commands a user types (click, tap, wait, show, quit), each followed by one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands. Start registers builders for the Boot and Game scenes, loads
/// Boot, and steps frames until the canvas holds the main panel. Run carries out one command and
/// then advances one frame, except for quit, which sends the focus-lost message and returns false
/// with no frame. Show walks the live hierarchy from the engine's roots and prints the active
/// objects as an indented tree.
/// </summary>
public static class Host
{
    /// <summary>Registers the scenes, loads Boot and runs until the menu is up.</summary>
    public static void Start()
    {
        Engine.RegisterScene("Boot", () => new GameObject("Enter", typeof(Enter)));
        Engine.RegisterScene("Game", BuildGame);
        Engine.LoadScene("Boot");
        // Capped at 100 frames, which is 2 seconds of game time at 0.02 s a frame, so Start
        // returns even if the menu never shows.
        for (int i = 0; i < 100 && !MenuUp(); i++)
        {
            Engine.Frame();
        }
    }

    static bool MenuUp()
    {
        GameObject canvas = GameObject.Find(GameConst.Canvas);
        // GameObject.Find only yields an active canvas, while Transform.Find matches the main
        // panel by exact child name whether or not that child is active.
        return canvas != null && canvas.transform.Find(GameConst.UiMain) != null;
    }

    static void BuildGame()
    {
        new GameObject("AudioController", typeof(AudioController));
        new GameObject("WatchAD", typeof(WatchAD));
        new GameObject("Main Camera", typeof(Camera));
        new GameObject(GameConst.Canvas, typeof(RectTransform));
        Transform parent = new GameObject(GameConst.SceneParent).transform;
        GameObject bg = new GameObject("bg", typeof(SpriteRenderer));
        bg.transform.SetParent(parent);
        new GameObject("bgchild", typeof(SpriteRenderer)).transform.SetParent(bg.transform);
        new GameObject("diban", typeof(SpriteRenderer)).transform.SetParent(parent);
        foreach (string actor in new[] { "actor01", "actorot" })
        {
            // Resources caches the loaded prefab, so each actor is instantiated rather than used
            // directly; the copy is renamed because Instantiate appends "(Clone)" to its name.
            GameObject copy = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(GameConst.PathActor + "/" + actor));
            copy.name = actor;
            copy.transform.SetParent(parent);
        }
        new GameObject("Spike").transform.SetParent(parent);
        new GameObject(GameConst.FrameWork, typeof(FrameWork));
    }

    /// <summary>Runs one command and then one frame; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                // The argument is a path below the canvas, so "click A/B" looks up child A of the
                // canvas and then A's child B.
                Transform target = GameObject.Find(GameConst.Canvas).transform.Find(words[1]);
                Button button = target == null ? null : target.GetComponent<Button>();
                if (button == null || !target.gameObject.activeInHierarchy)
                {
                    Console.WriteLine("no active button at Canvas/" + words[1]);
                }
                else
                {
                    button.onClick.Invoke();
                }
                break;
            case "tap":
                float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                // Numbers are taken in pairs as points: "tap 10 20 30 40" sends (10,20) and
                // (30,40), and an odd last number is dropped by the halving.
                Input.Tap(Enumerable.Range(0, n.Length / 2).Select(i => new Vector2(n[2 * i], n[2 * i + 1])).ToArray());
                break;
            case "wait":
                float seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                // The loop stops one frame short because the frame after the switch ends the wait:
                // "wait 1" gives Round(1 / 0.02) = 50, so 49 frames run here and 1 below.
                for (int i = 1; i < Math.Round(seconds / Engine.FrameTime); i++)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                Engine.Focus(false);
                return false;
            case "":
                break;
            default:
                Console.WriteLine("commands: click PATH, tap [X Y [X Y]], wait S, show, quit");
                break;
        }
        Engine.Frame();
        return true;
    }

    /// <summary>The active objects as an indented tree; like-named copies under one parent on one line.</summary>
    public static string Show()
    {
        var text = new StringBuilder();
        Show(Engine.Roots.ToList(), 0, false, text);
        return text.ToString();
    }

    static bool HasText(GameObject go)
    {
        return go.GetComponent<Text>() != null || go.GetComponent<TextMesh>() != null
            || go.transform.Cast<Transform>().Any(t => HasText(t.gameObject));
    }

    /// <summary>
    /// Objects inactive in themselves, or whose name starts with "[", are left out along with their
    /// subtrees. A text holder forms its own group and the others group by name, so three textless
    /// objects named X print once as "X x3" followed by three positions.
    /// </summary>
    static void Show(List<GameObject> objects, int depth, bool ui, StringBuilder text)
    {
        // Copies are put on one line unless they hold texts.
        foreach (var group in objects.Where(g => g.activeSelf && !g.name.StartsWith("[")).GroupBy(g => HasText(g) ? (object)g : g.name))
        {
            GameObject first = group.First();
            bool inUi = ui || first.name == GameConst.Canvas;
            text.Append(new string(' ', depth * 2)).Append(first.name);
            if (group.Count() > 1)
            {
                text.Append(" x").Append(group.Count());
            }
            if (!inUi)
            {
                text.Append(' ').Append(string.Join(" ", group.Select(g => g.transform.position.ToString())));
            }
            string label = first.GetComponent<Text>() != null ? first.GetComponent<Text>().text
                : first.GetComponent<TextMesh>() != null ? first.GetComponent<TextMesh>().text : null;
            if (label != null)
            {
                text.Append(" \"").Append(label).Append('"');
            }
            text.AppendLine();
            // Only the first copy's children are listed for a group, so children that differ on
            // later copies do not show.
            Show(first.transform.Cast<Transform>().Select(t => t.gameObject).ToList(), depth + 1, inUi, text);
        }
    }
}
