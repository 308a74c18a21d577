/*
 * Runs the game from the console: reads option pairs, builds the scene, then echoes and runs one
 * typed line at a time until input ends or _quit is set, either by the quit command or by
 * Application.quitting. Commands advance frames through Engine, feed Input a drag or a key, call a
 * public method on a live component by reflection, or print Screen's text picture of the panel,
 * popups, labels and the 18 by 9 grid around the camera.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the game. It builds the scene, runs the frames and reads
/// typed commands, one a line: wait S, swipe, key Escape, press Type.Method [int], screen, quit.
/// Options: --platform Android|IPhonePlayer, --seed N, --prefs FILE (default prefs.txt).
/// </summary>
public static class Program
{
    static bool _quit;

    public static void Main(string[] args)
    {
        string prefs = "prefs.txt";
        // Reads name and value pairs; an unknown name ends the program before the scene is built.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--platform": Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]); break;
                case "--seed": UnityEngine.Random.InitState(int.Parse(args[i + 1])); break;
                case "--prefs": prefs = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return;
            }
        }
        PlayerPrefs.path = prefs;
        Application.quitting += () => _quit = true;
        Scene.Build();
        Engine.Load();

        string line;
        while (!_quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Command(line);
        }
    }

    /// <summary>Runs one typed command.</summary>
    public static void Command(string line)
    {
        // Repeated spaces give no empty words; a blank line has no first word, so it falls through
        // to the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "swipe":
                // Press at y 600, then release at y 300 a frame later: a 300-pixel downward drag.
                Input.SetMouse(true, new Vector3(200, 600));
                Engine.Frame();
                Input.SetMouse(false, new Vector3(200, 300));
                Engine.Frame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "press":
                // 'press MoreGames_Popup.OnButtonOpenGame 2' looks up type MoreGames_Popup and
                // calls OnButtonOpenGame(2); every word after the target is parsed as an int
                // argument.
                Press(words[1].Split('.'), words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
                Engine.Frame();
                break;
            case "screen":
                Console.Write(Screen());
                break;
            case "quit":
                _quit = true;
                break;
            default:
                Console.WriteLine("commands: wait S | swipe | key Escape | press Type.Method [int] | screen | quit");
                break;
        }
    }

    /// <summary>A button: calls the public method on the active component of that type.</summary>
    static void Press(string[] target, object[] args)
    {
        var component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(o => o.GetType().Name == target[0]);
        var method = component?.GetType().GetMethod(target[1]);
        if (method == null)
        {
            Console.WriteLine("no active " + string.Join(".", target));
            return;
        }
        try
        {
            method.Invoke(component, args);
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            // Invoke wraps the method's own exception; logging the inner one keeps the read loop
            // running.
            Debug.LogException(e.InnerException);
        }
    }

    /// <summary>
    /// The active panel, the open popups, every active text, and the level around the camera:
    /// # terrain, = the sliding or falling piece, P the prince, * a princess, ~ lava, . empty.
    /// </summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        var panel = GameManager.Instance.uiManager.views.FirstOrDefault(v => v.gameObject.activeSelf);
        text.AppendLine("panel: " + panel?.Type);
        foreach (var popup in UnityEngine.Object.FindObjectsOfType<BasePopup>())
            text.AppendLine("popup: " + popup.GetType().Name);
        // Both UI Text and TextMesh labels are listed; empty ones are skipped, and newlines become
        // ' | ' so each label stays on one line.
        var labels = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => (t.name, t.text))
            .Concat(UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => (t.name, t.text)));
        foreach (var (name, value) in labels.Where(l => !string.IsNullOrEmpty(l.text)))
            text.AppendLine(name.Replace("(Clone)", "") + ": " + value.Replace("\n", " | "));

        var state = GameManager.Instance.GetComponent<State_Game>();
        // Rows start four cells below the camera platform: with the platform at y -4, bottom is -8
        // and rows run from -8 to 9.
        int bottom = Cell(state.cameraPlatform.position.y) - 4;
        // This is the top of the lava's 1-high box: a pivot at -7 gives -6.5, so rows -8 and -7
        // start as lava.
        float lavaTop = state.lavaPivot.position.y + 0.5f;
        var cells = new char[18, 9];
        for (int row = 0; row < 18; row++)
            for (int x = 0; x < 9; x++)
                cells[row, x] = bottom + row < lavaTop ? '~' : '.';
        // A later mark in this string wins a shared cell, so the prince shows over a princess, a
        // princess over a piece, and any mark over empty or lava.
        const string order = "~.#=*P";
        foreach (var collider in UnityEngine.Object.FindObjectsOfType<Collider>())
        {
            char mark = collider.tag == "Player" ? 'P' : collider.tag == "Princess" ? '*'
                : collider.gameObject.layer == Scene.BlockLayer ? '#' : collider.tag == "block" ? '=' : ' ';
            int row = Cell(collider.transform.position.y) - bottom, x = Cell(collider.transform.position.x) + 4;
            if (mark != ' ' && row >= 0 && row < 18 && x >= 0 && x < 9 && order.IndexOf(mark) > order.IndexOf(cells[row, x]))
                cells[row, x] = mark;
        }
        for (int row = 17; row >= 0; row--)
            text.AppendLine($"{bottom + row,4} " + new string(Enumerable.Range(0, 9).Select(x => cells[row, x]).ToArray()));
        return text.ToString();
    }

    /// <summary>
    /// Rounds to the nearest cell with halves going up: 0.5 gives 1, -0.5 gives 0, -1.2 gives -1.
    /// </summary>
    public static int Cell(float position) => (int)Math.Floor(position + 0.5f);
}
