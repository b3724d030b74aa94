// The host's part of the engine: it loads the scenes, runs the frames and hands the player's
// input to the scripts, as typed commands (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from typed commands: Program calls Start once, then Execute for each line. The
/// quit flag is shared with Program's read loop and with the wait loop here; Application.quitting
/// sets it, so both stop once the game asks to close.
/// </summary>
public static class Host
{
    /// <summary>
    /// Fixed seconds per frame before Time.timeScale scales them; wait divides by it, so "wait 0.5"
    /// gives Math.Round(0.5 / 0.0166667) = 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 60;
    public static bool quit;
    /// <summary>
    /// Guards the one-time setup, so calling Start again does not subscribe a second quitting
    /// handler.
    /// </summary>
    static bool started;

    /// <summary>Loads the main menu and runs its first frame.</summary>
    public static void Start()
    {
        if (!started)
        {
            Scenes.AddToBuild();
            Application.quitting += () => quit = true;
            started = true;
        }
        quit = false;
        // Between frames LoadScene loads and wakes the scene at once; the frame that follows gives
        // its behaviours Start and their first Update.
        SceneManager.LoadScene("MainMenu");
        SceneManager.RunFrame(FrameTime);
    }

    /// <summary>Runs one command; an error in it is printed and the game goes on.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // A missing argument makes words[1] throw, and a bad number or key name makes Parse throw;
        // the catch below prints the message and the next line is read.
        try
        {
            switch (words[0])
            {
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
                // The key is held through this one frame only, since RunFrame ends with
                // Input.Release.
                case "key": Input.HoldForFrame(Enum.Parse<KeyCode>(words[1])); Frame(null); break;
                case "enter": Enter(words[1]); break;
                case "wait":
                    // Invariant culture parses "0.5" the same in any locale. Seconds round to
                    // whole frames: "wait 0.01" gives 0.6, so 1 frame, and zero or negative
                    // seconds run none.
                    int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
                    for (int i = 0; i < frames && !quit; i++) SceneManager.RunFrame(FrameTime);
                    break;
                case "show": Show(); break;
                default: Console.WriteLine("commands: click <Component>.<Method> [number], key <KeyCode>, enter <object>, wait <seconds>, show, quit"); break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown by the invoked method in a
            // TargetInvocationException, so the inner message is the script's own error.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>One frame with the input; a scene that it loads also gets its first frame.</summary>
    static void Frame(Action input)
    {
        // RunFrame loads a requested scene only at its end, so a change in the loads counter shows
        // that the input started one; the extra frame then gives the new scene Start and Update
        // before the next command, unless the game quit.
        int loads = SceneManager.loads;
        SceneManager.RunFrame(FrameTime, input);
        if (SceneManager.loads != loads && !quit)
        {
            SceneManager.RunFrame(FrameTime);
        }
    }

    /// <summary>A button's On Click: the public method of the active component of that type.</summary>
    static void Click(string target, string number)
    {
        string[] parts = target.Split('.');
        // Searches active objects parents first and matches the type's simple name, so with two
        // such components the one met first is used.
        Component component = SceneManager.ActiveObjects().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (component == null)
        {
            Console.WriteLine("no active " + parts[0] + " in the scene");
            return;
        }
        MethodInfo method = component.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        if (method == null)
        {
            Console.WriteLine(parts[0] + " has no public method " + parts[1]);
            return;
        }
        // Each parameter gets the same number converted to its type: "click C.M 3" with one int
        // parameter passes 3, and a parameterless method ignores the number. Without a number, a
        // value-type parameter makes ChangeType throw, which Execute prints.
        object[] args = method.GetParameters().Select(p => Convert.ChangeType(number, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // The call is the frame's input, so it runs after pending Starts and before the Updates,
        // as a press would.
        Frame(() => method.Invoke(method.IsStatic ? null : component, args));
    }

    /// <summary>The active car touches the named object: physics sends OnTriggerEnter to both where either is a trigger.</summary>
    static void Enter(string name)
    {
        GameObject car = SceneManager.ActiveObjects().FirstOrDefault(g => g.tag == "Player");
        GameObject other = GameObject.Find(name);
        if (car == null || other == null)
        {
            Console.WriteLine(car == null ? "no active car" : "no active " + name);
            return;
        }
        Collider carCollider = car.GetComponent<Collider>(), otherCollider = other.GetComponent<Collider>();
        // Trigger messages go only where at least one collider is a trigger; two solid colliders
        // just collide, so only a plain frame runs.
        if (!carCollider.isTrigger && !otherCollider.isTrigger)
        {
            Console.WriteLine(name + " is solid: the car bumps into it");
            Frame(null);
            return;
        }
        Frame(() =>
        {
            other.SendMessage("OnTriggerEnter", carCollider);
            car.SendMessage("OnTriggerEnter", otherCollider);
        });
    }

    /// <summary>What one component shows, or null.</summary>
    static string Describe(Component c)
    {
        // Null means nothing worth showing, and Show leaves that component out.
        if (c is Text) return "\"" + ((Text)c).text + "\"";
        if (c is Slider) return string.Format("slider {0:0.##} of {1:0.##}", ((Slider)c).value, ((Slider)c).maxValue);
        if (c is Button) return ((Button)c).enabled ? "button enabled" : "button disabled";
        if (c is Image)
        {
            Image i = (Image)c;
            return string.Format("image {0}{1} fill {2:0.##} alpha {3:0.##}", i.enabled ? "on" : "off", i.sprite == null ? "" : " sprite " + i.sprite.name, i.fillAmount, i.color.a);
        }
        if (c is Animator) return ((Animator)c).lastTrigger == null ? null : "animator " + ((Animator)c).lastTrigger;
        if (c is Animation) return ((Animation)c).playing == null ? null : "playing " + ((Animation)c).playing;
        if (c is Rigidbody) return (((Rigidbody)c).isKinematic ? "kinematic, " : "") + "constraints " + ((Rigidbody)c).constraints;
        if (c is RCCCarControllerV2) return ((RCCCarControllerV2)c).useAccelerometerForSteer ? "steers by tilt" : "steers by buttons";
        if (c is RCCCarCamera) return ((RCCCarCamera)c).playerCar == null ? null : "follows " + ((RCCCarCamera)c).playerCar.name;
        if (c is bl_MiniMap) return "\"" + ((bl_MiniMap)c).LevelName + "\"" + (((bl_MiniMap)c).m_Target == null ? "" : " follows " + ((bl_MiniMap)c).m_Target.name);
        // Every object has a Transform, so only a position away from (0, 0, 0) is shown.
        if (c is Transform) return Equals(c.transform.position, new Vector3()) ? null : "at " + c.transform.position;
        return null;
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene " + scene.name + " (build index " + scene.buildIndex + ")");
        foreach (GameObject g in scene.GetRootGameObjects()) Show(g, "  ");
        Console.WriteLine("timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause);
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.Describe()));
    }

    static void Show(GameObject g, string indent)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!g.activeInHierarchy)
        {
            return;
        }
        string[] shown = g.GetComponents<Component>().Select(Describe).Where(s => s != null).ToArray();
        Console.WriteLine(indent + g.name + (shown.Length == 0 ? "" : ": " + string.Join("; ", shown)));
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ");
    }
}
