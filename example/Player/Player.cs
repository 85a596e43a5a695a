// The start: does the engine's part for the game's scripts through the engine stand-in. It builds the scenes
// (Scenes.cs), runs the frames and turns the commands typed on standard input, one a line, into taps,
// touches and contacts. Each command is followed by a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// tap NAME calls the public method NAME of a script in the scene, with each N passed as a
    /// whole-number argument; flick takes screen coordinates and wait takes seconds of game time.
    /// </summary>
    public const string Help = "commands: tap NAME [N] | flick X Y | hit NAME | enter | wait S | show";

    /// <summary>
    /// Scenes must be registered before Engine.Start, because Start loads scene 0 by calling its
    /// builder. clearPrefs false keeps the stored progress of earlier runs. The loop stops when the
    /// game calls Application.Quit or standard input ends. A line with a bad number is reported and
    /// skipped without a frame, because every parse comes before the command's first frame.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Help);
        Scenes.Register();
        Engine.Start(clearPrefs: false);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (FormatException) { Console.WriteLine("not a number in: " + line); }
        }
    }

    /// <summary>The paper in play: the one that the game's PaperManager holds.</summary>
    public static Game.PaperBehaviour Paper => UnityEngine.Object.FindObjectOfType<PaperManager>()?.paperBehaviour;

    public static void Run(string line)
    {
        // Runs of spaces count as one, and a blank line gives no words, so it returns at the null
        // case without running a frame.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var paper = Paper;
        switch (word.FirstOrDefault())
        {
            case null:
                return;
            case "tap" when word.Length > 1:
                Tap(word[1], word.Skip(2).Select(n => (object)int.Parse(n)).ToArray());
                break;
            // The touch is reported as moved in one frame and as ended in the frame run after the
            // switch, because Engine clears touches after each frame. Both touches are at the
            // given point.
            case "flick" when word.Length == 3:
                var end = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
                Engine.Touch(TouchPhase.Moved, end);
                Engine.Frame();
                Engine.Touch(TouchPhase.Ended, end);
                break;
            // This guarded case comes before the plain hit case below, which catches hit only when
            // no paper is in play.
            case "hit" when word.Length == 2 && paper:
                // The paper itself is skipped, so an object sharing its name can't make it collide
                // with itself. Inactive objects are skipped too.
                var other = Engine.Live.FirstOrDefault(g => g.name == word[1] && g.activeInHierarchy && g != paper.gameObject);
                if (other) Engine.Collide(paper.gameObject, other);
                else Console.WriteLine("the scene has no " + word[1]);
                break;
            case "enter" when paper:
                Engine.Trigger(paper.gameObject, GameObject.FindGameObjectWithTag("RubbishBin"));
                break;
            case "hit" when word.Length == 2:
            case "enter":
                Console.WriteLine("no paper in play");
                return;
            case "wait" when word.Length == 2:
                // The bound is parsed again on each pass. With the default frame time of 0.02 s,
                // wait 1 runs about 50 frames here and one more after the switch, while wait 0
                // runs only that last one.
                for (float t = 0; t < float.Parse(word[1]); t += Engine.FrameTime) Engine.Frame();
                break;
            case "show":
                Show(paper);
                break;
            // Unknown words, and known words with the wrong number of arguments (such as flick
            // with one number), end here without a frame.
            default:
                Console.WriteLine("not a command: " + line + "; " + Help);
                return;
        }
        Engine.Frame();
    }

    /// <summary>What a UI button does: calls a public method of a script in the scene.</summary>
    static void Tap(string method, object[] args)
    {
        // DeclaredOnly leaves out methods a script inherits, such as Invoke and StartCoroutine.
        // The parameter count must equal the numbers given, so tap Buy 2 needs a Buy with one
        // parameter. The first match among active scripts wins.
        var script = Engine.Scripts().FirstOrDefault(s =>
            s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)?.GetParameters().Length == args.Length);
        if (script) Engine.Send(script, method, args);
        else Console.WriteLine("the scene has no button for " + method + " with " + args.Length + " number(s)");
    }

    static void Show(Game.PaperBehaviour paper)
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + (AudioListener.pause ? ", sound paused" : ", sound on"));
        // Every public field of every active script is read, and GameObject arrays are flattened.
        // Any other value becomes null, which the filter below drops. A List is not an array, so
        // objects held in lists are not listed.
        var panels = Engine.Scripts().SelectMany(s => s.GetType().GetFields().Select(f => f.GetValue(s)))
            .SelectMany(v => v as GameObject[] ?? new[] { v as GameObject });
        // Distinct keeps a panel only once when several fields or scripts hold it.
        Console.WriteLine("shown: " + string.Join(", ", panels.Where(g => g && g.activeInHierarchy).Distinct().Select(g => g.name)));
        // Newlines become spaces so each text stays on one line: a ScoreText of Score and 0 on two
        // lines prints as ScoreText: Score 0.
        Console.WriteLine("texts: " + string.Join(" | ", All<Text>().Where(Engine.Shown).Select(t => t.gameObject.name + ": " + t.text.Replace('\n', ' '))));
        var locked = All<Button>().Where(b => Engine.Shown(b) && !b.interactable);
        // The sprite name shows why a button is locked, such as Lock on a level button. A button
        // without an Image prints empty parentheses.
        Console.WriteLine("can't be pressed: " + string.Join(", ", locked.Select(b => b.gameObject.name + " (" + b.GetComponent<Image>()?.sprite?.name + ")")));
        if (paper)
        {
            // The first active child is taken as the model in use, in the order Scenes.Register
            // builds them: the paper model first, then the fruits.
            var model = Enumerable.Range(0, paper.transform.childCount).Select(paper.transform.GetChild).First(c => c.gameObject.activeSelf);
            Console.WriteLine("paper: " + model.gameObject.name + ", velocity " + paper.GetComponent<Rigidbody>().velocity + ", rotation " + paper.transform.eulerAngles);
        }
        // Prefs come sorted by key in ordinal order.
        Console.WriteLine("prefs: " + string.Join(" ", Engine.Prefs.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// Takes the first T of every live object, active or not; callers filter with Engine.Shown.
    /// </summary>
    static IEnumerable<T> All<T>() where T : Component => Engine.Live.Select(g => g.GetComponent<T>()).Where(c => c);
}
