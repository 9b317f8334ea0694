/*
 * Runs the game from text commands. Main registers Scene.Build as scene 0, loads it, and passes
 * each line of standard input to Execute until input ends. Execute echoes the words and hands them
 * to Run. Run steps frames, sends messages, calls context-menu methods, fakes a swipe, trigger or
 * collision, or prints state. Every command that names an object resolves it through Find, which
 * matches the slash-joined path that Path builds.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console player: does Unity's part. It loads scene 0, then reads one command a line from
/// standard input (see the README) and runs the frames and the input it asks for.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // LoadScene looks the index up in this table, so the builder must be registered before the
        // load or the lookup throws.
        SceneManager.scenes[0] = Scene.Build;
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    /// <summary>Runs one command line; a failing command says why and the run goes on.</summary>
    public static void Execute(string line)
    {
        // Removing empty entries lets extra spaces pass. A blank line, or one whose first word
        // starts with #, is skipped without an echo.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + string.Join(" ", words));
        try
        {
            Run(words);
        }
        catch (Exception e)
        {
            // Bad arguments end up here as well: a missing word gives IndexOutOfRangeException and
            // a non-number gives FormatException. The loop in Main then reads the next line.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
                break;
            case "send":
                // Any words after the method name are rejoined with single spaces into one string
                // argument; with none, null is sent.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                break;
            case "menu":
                Menu(Find(w[1]), string.Join(" ", w.Skip(2)));
                break;
            case "swipe":
                // The swipe takes three frames: pressed at the first point, held at the second,
                // then released there. Only x and y are given, so z is 0.
                var from = new Vector3(float.Parse(w[1]), float.Parse(w[2]));
                var to = new Vector3(float.Parse(w[3]), float.Parse(w[4]));
                Input.Set(from, true);
                Engine.Frame();
                Input.Set(to, true);
                Engine.Frame();
                Input.Set(to, false);
                Engine.Frame();
                break;
            case "enter":
                Engine.Trigger(Find(w[1]), Find(w[2]));
                break;
            case "hit":
                Engine.Collide(Find(w[1]), Find(w[2]));
                break;
            case "show":
                Show(Find(w[1]));
                break;
            case "tree":
                foreach (var root in Engine.Roots) Tree(root, 0);
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All) Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            default:
                Console.WriteLine("unknown command " + w[0] + ": frames, send, menu, swipe, enter, hit, show, tree, prefs");
                break;
        }
    }

    static string Path(Transform t) => t.parent ? Path(t.parent) + "/" + t.name : t.name;

    /// <summary>By name or by the end of its path (A/B), inactive objects too; an active one is preferred.</summary>
    public static GameObject Find(string path)
    {
        // A match is either the exact path or a whole-segment tail, since "/" is prefixed.
        // "SpawnPoint" matches both levels' spawn points. Sorting on the bool puts active objects
        // first, and OrderBy is stable, so among equals the first in Engine.All order wins.
        var found = Engine.All().Select(g => g.transform)
            .Where(t => Path(t) == path || Path(t).EndsWith("/" + path))
            .OrderBy(t => !t.gameObject.activeInHierarchy).FirstOrDefault();
        if (!found) throw new ArgumentException("there is no object " + path);
        return found.gameObject;
    }

    static void Menu(GameObject target, string label)
    {
        bool ran = false;
        // Public and non-public instance methods of every MonoBehaviour are searched. Each method
        // whose ContextMenu label equals the text runs, so several matches all run. An exception
        // inside one is printed and the search goes on.
        foreach (var script in target.GetComponents(typeof(MonoBehaviour)))
            foreach (var method in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if (method.GetCustomAttributes<ContextMenu>().Any(m => m.menuItem == label))
                {
                    ran = true;
                    try { method.Invoke(script, null); }
                    catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
                }
        if (!ran) Console.WriteLine("no context menu item " + label + " on " + target.name);
    }

    static void Show(GameObject g)
    {
        var t = g.transform;
        var text = g.GetComponent<Text>();
        Console.WriteLine(Path(t) + (g.activeInHierarchy ? " active" : " inactive") + " position " + t.position + " rotation " + t.rotation
            + (text ? " text \"" + text.text + "\"" : ""));
        foreach (var script in g.GetComponents(typeof(MonoBehaviour)).Where(c => c.GetType().Assembly == typeof(GameManager).Assembly))
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("  " + script.GetType().Name + "." + field.Name + " = " + Value(field.GetValue(script)));
    }

    static string Value(object value)
    {
        // A Unity object prints by name, and a destroyed one tests false and prints null. Strings
        // are kept out of the collection branch, so they are not listed character by character.
        // Collections recurse, so an array of objects prints as [a, b].
        if (value is UnityEngine.Object o) return o ? o.name : "null";
        if (value is IEnumerable items && !(value is string)) return "[" + string.Join(", ", items.Cast<object>().Select(Value)) + "]";
        return value == null ? "null" : value.ToString();
    }

    static void Tree(Transform t, int depth)
    {
        // Every component type except Transform is listed. The mark uses activeSelf, so the child
        // of an inactive parent shows no "(inactive)".
        var scripts = t.GetComponents(typeof(Component)).Where(c => !(c is Transform)).Select(c => c.GetType().Name);
        Console.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " [" + string.Join(", ", scripts) + "]");
        foreach (Transform child in t) Tree(child, depth + 1);
    }
}
