// The host: opens Main as the game's first scene and runs the player's commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Every line the host prints goes through this writer, and Start points the engine's own
    /// output here too, so replacing it before Start captures all text.
    /// </summary>
    public static TextWriter Out = Console.Out;

    public static void Main(string[] args)
    {
        string save = "save.prefs";
        // Arguments are read in pairs, so a flag in the last position has no value and is ignored.
        // For example, "--seed 42" seeds UnityEngine.Random before any scene is built, and a seed
        // that is not an integer makes int.Parse throw.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--save") save = args[i + 1];
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
        }
        Start(save);
        string line;
        // Reading stops when a quit command sets QuitRequested, or when standard input ends and
        // ReadLine returns null.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
        PlayerPrefs.Save();
    }

    // A fresh start of the game: the save from the file (null: in memory), then scene Main.
    public static void Start(string saveFile)
    {
        // The lambda reads Out on every call, so a later change to Out still takes effect.
        Engine.Output = text => Out.WriteLine(text);
        Engine.Reset();
        PlayerPrefs.UseFile(saveFile);
        // Builders are registered before the first LoadScene, which asks for Main by the name
        // registered here.
        Scenes.Register();
        Engine.LoadScene("Main");
        Engine.Step();
    }

    public static void Execute(string line)
    {
        // For example, "type NameField  Ann Lee" gives w = type, NameField, Ann, Lee and rest =
        // "NameField  Ann Lee". Unlike w, rest keeps the spacing, so typed text survives as
        // written. Blank lines and lines starting with # do nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        string rest = w.Length > 1 ? line.Trim().Substring(line.Trim().IndexOf(' ') + 1) : "";
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        switch (w[0])
        {
            case "scene":
                // The optional third word is the stage number that BuildStage reads from
                // Scenes.Stage, as in "scene Level2 4". Stage goes back to 1 once LoadScene
                // returns.
                Scenes.Stage = w.Length > 2 ? int.Parse(w[2]) : 1;
                Engine.LoadScene(w[1]);
                Scenes.Stage = 1;
                Engine.Step();
                break;
            case "wait":
                Engine.Run(Number(w[1]));
                break;
            case "tap":
                if (Missing(target, w[1])) return;
                Engine.Tap(target);
                Engine.Step();
                break;
            case "type":
                if (Missing(target, w[1])) return;
                // Given only a name, the text is emptied. Otherwise the words after the name,
                // trimmed, replace the text of the first Text found on the object or its children.
                target.GetComponentInChildren<Text>().text = w.Length > 2 ? rest.Substring(w[1].Length).Trim() : "";
                Engine.Step();
                break;
            case "key":
                // Key names ignore case, so "escape" and "Escape" both work; an unknown name
                // throws.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                Engine.Step();
                break;
            case "swipe":
                if (Missing(target, w[1])) return;
                target.GetComponent<ScrollSnapRect>()._currentPage = int.Parse(w[2]);
                Engine.Step();
                break;
            case "drag":
                if (Missing(target, w[1])) return;
                target.transform.position += new Vector3(Number(w[2]), Number(w[3]), 0);
                Engine.Step();
                break;
            case "touch":
                Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(400, 240), deltaPosition = new Vector2(Number(w[1]), Number(w[2])) });
                Engine.Step();
                break;
            case "pinch":
                // Two touches start 200 apart and each moves d/2 outward. For example, "pinch 100"
                // puts them at x 250 and 550 with deltas -50 and +50, and a negative d moves them
                // inward.
                float d = Number(w[1]);
                Input.SetTouches(
                    new Touch { phase = TouchPhase.Moved, position = new Vector2(300 - d / 2, 240), deltaPosition = new Vector2(-d / 2, 0) },
                    new Touch { phase = TouchPhase.Moved, position = new Vector2(500 + d / 2, 240), deltaPosition = new Vector2(d / 2, 0) });
                Engine.Step();
                break;
            case "show":
                Shown.Print(w.Length > 1 ? target : null, w.Length > 1 ? w[1] : null);
                break;
            case "prefs":
                foreach (string key in w.Length > 1 ? w.Skip(1) : PlayerPrefs.Keys)
                    Out.WriteLine(key + " = " + PlayerPrefs.Show(key));
                break;
            case "quit":
                Engine.QuitRequested = true;
                break;
            default:
                Out.WriteLine("commands: scene NAME [STAGE], wait SECONDS, tap NAME, type NAME TEXT, key KEY, swipe NAME PAGE, drag NAME DX DY, touch DX DY, pinch D, show [NAME], prefs [KEY...], quit");
                break;
        }
        // Prefs are saved after each command that reaches this line. Blank lines, # lines and a
        // missing target return earlier without saving.
        PlayerPrefs.Save();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static bool Missing(GameObject target, string name)
    {
        if (target != null) return false;
        Out.WriteLine("no active object named " + name);
        return true;
    }
}
