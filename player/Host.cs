/*
 * Drives the game from typed text. Execute splits a line into a command word and the rest, handles
 * wait and show itself, and routes type, key, hit and any Type.Method word to a helper that acts
 * on the live scene or prints why it refused. Only when a helper acted does Execute run one
 * Engine.Frame, so a refused command leaves the game untouched. Scene searches walk Engine.Roots
 * depth-first and skip every inactive object with its children. Scene.Part fills the buttons map,
 * and Tap reads it to refuse taps on disabled shop buttons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns typed commands into the taps, keys and contacts that the engine would deliver, and
/// prints the scene.
/// </summary>
public static class Host
{
    /// <summary>
    /// The button that carries each shop method; a disabled one takes no taps.
    /// </summary>
    public static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    /// <summary>
    /// Runs one command line. Each command but wait, show and quit is followed by one frame; an
    /// unknown or malformed one prints a line and changes nothing. False once the player ends.
    /// </summary>
    public static bool Execute(string line)
    {
        // Splitting at most once keeps every later space in the argument, so "type my pilot" sets
        // the field to "my pilot". Trimming first stops leading spaces from making the command
        // word empty.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        bool done;
        switch (words[0])
        {
            // A blank line does nothing and runs no frame.
            case "":
                return true;
            case "quit":
                return false;
            case "wait":
                Wait(argument);
                // Wait runs its own frames, so the game may have quit during them; show only
                // prints and needs no frame.
                return !Engine.quit;
            case "show":
                Show(argument);
                return true;
            case "type":
                done = TypeText(argument);
                break;
            case "key":
                done = Key(argument);
                break;
            case "hit":
                done = Hit(argument);
                break;
            default:
                // Any other first word is read as Type.Method, such as Upgrades.BuyPlan.
                done = Tap(words[0], argument);
                break;
        }
        // Helpers return false after printing why they refused, and then no frame runs.
        if (done)
        {
            Engine.Frame();
        }
        return !Engine.quit;
    }

    /// <summary>
    /// Runs the game that long at 60 frames a second, in real time.
    /// </summary>
    private static void Wait(string argument)
    {
        // With the invariant culture the decimal separator is always a dot. A negative or
        // non-numeric argument is refused without running any frame.
        if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f)
        {
            Console.WriteLine("wait takes a number of seconds");
            return;
        }
        // Seconds become whole frames: 0.5 gives 30, while 0.005 gives Math.Round(0.3) = 0, so no
        // frame runs at all.
        int frames = (int)Math.Round(seconds * 60f);
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 1; i <= frames && !Engine.quit; i++)
        {
            Engine.Frame();
            // Frame i is due i*1000/60 ms after the start. At i = 3 that is 50 ms, so with 20 ms
            // elapsed it sleeps 30. When frames run slower than real time, ahead is zero or
            // negative and the loop goes on without sleeping. The long literal keeps i*1000 from
            // overflowing int.
            int ahead = (int)(i * 1000L / 60 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }

    private static bool TypeText(string text)
    {
        // Only the first active input field in scene order gets the text, which replaces what it
        // held.
        foreach (InputField field in Active<InputField>())
        {
            field.text = text;
            return true;
        }
        Console.WriteLine("No input field on screen");
        return false;
    }

    private static bool Key(string name)
    {
        // Parsing is case-sensitive and also accepts a plain number, so IsDefined is what rejects
        // a number that names no KeyCode member.
        if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key))
        {
            Console.WriteLine("Unknown key: " + name);
            return false;
        }
        Engine.Hold(key);
        return true;
    }

    /// <summary>
    /// The plane touches the active object of that name nearest to it.
    /// </summary>
    private static bool Hit(string name)
    {
        GameObject plane = Singleton<Plane>.Instance.gameObject;
        Collider2D nearest = null;
        foreach (Collider2D collider in Active<Collider2D>())
        {
            // Only colliders whose object name matches exactly are considered. On equal distance,
            // the strict comparison keeps the one met first in scene order.
            if (collider.name == name && (nearest == null || Distance(collider, plane) < Distance(nearest, plane)))
            {
                nearest = collider;
            }
        }
        if (nearest == null)
        {
            Console.WriteLine("No " + name + " on screen");
            return false;
        }
        // A failed contact still counts as done, so Execute runs a frame either way.
        if (!Engine.Touch(plane, nearest))
        {
            Console.WriteLine("No contact: a collider is off");
        }
        return true;
    }

    /// <summary>
    /// Squared distance in the x-y plane. z is ignored, and no square root is taken because the
    /// value is only compared: an offset of (3, 4, 9) gives 25.
    /// </summary>
    private static float Distance(Component a, GameObject b)
    {
        Vector3 d = a.transform.position - b.transform.position;
        return d.x * d.x + d.y * d.y;
    }

    /// <summary>
    /// A tap on a control wired to Type.Method, with an int or string argument as the method
    /// takes.
    /// </summary>
    private static bool Tap(string command, string argument)
    {
        // Requiring dot > 0 rules out a missing or empty type name. The type is looked up by name
        // in the assembly that holds Plane and must be a MonoBehaviour.
        int dot = command.IndexOf('.');
        Type type = dot > 0 ? typeof(Plane).Assembly.GetType(command.Substring(0, dot)) : null;
        if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
        {
            Console.WriteLine("Unknown command: " + command);
            return false;
        }
        MethodInfo method = null;
        object[] args = new object[0];
        foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
        {
            // A method qualifies when its name matches the text after the dot, it is declared in
            // the game's assembly, and it takes one parameter exactly when an argument was given.
            // If several qualify, the last one found is kept.
            if (candidate.Name == command.Substring(dot + 1) && candidate.DeclaringType.Assembly == type.Assembly && candidate.GetParameters().Length == (argument.Length > 0 ? 1 : 0))
            {
                method = candidate;
            }
        }
        if (method != null && argument.Length > 0)
        {
            // The argument is passed as a string unless the method takes an int. In that case it
            // must parse, or the method is dropped and the command refused.
            args = new object[] { argument };
            if (method.GetParameters()[0].ParameterType == typeof(int))
            {
                if (int.TryParse(argument, out int number))
                {
                    args[0] = number;
                }
                else
                {
                    method = null;
                }
            }
        }
        if (method == null)
        {
            Console.WriteLine("No such method for that argument: " + (command + " " + argument).Trim());
            return false;
        }
        // Only the first active instance in scene order is called, even when several are on
        // screen.
        List<Component> targets = Active(type);
        if (targets.Count == 0)
        {
            Console.WriteLine(type.Name + " is not on screen");
            return false;
        }
        // Only commands registered by Scene.Part are checked here, by their exact text; a command
        // with no entry is never blocked by this test.
        if (buttons.TryGetValue(command, out Button button) && !button.enabled)
        {
            Console.WriteLine("That button is disabled");
            return false;
        }
        // An exception thrown inside the game method is printed, and the tap still counts as done,
        // so a frame follows.
        try
        {
            method.Invoke(targets[0], args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("Exception in " + command + ": " + e.InnerException);
        }
        return true;
    }

    /// <summary>
    /// Prints the active scene, or one object's subtree.
    /// </summary>
    private static void Show(string name)
    {
        foreach (GameObject root in Engine.Roots())
        {
            // With no name, each active root is printed in full. With a name, each root is
            // searched depth-first, and the first match in scene order is printed alone before
            // returning.
            GameObject found = name.Length == 0 ? null : FindActive(root, name);
            if (name.Length == 0 && root.activeSelf)
            {
                Print(root, 0);
            }
            else if (found != null)
            {
                Print(found, 0);
                return;
            }
        }
        // Reached with a name only when no root held an active match.
        if (name.Length > 0)
        {
            Console.WriteLine("No " + name + " on screen");
        }
    }

    private static GameObject FindActive(GameObject gameObject, string name)
    {
        // An inactive object hides its whole subtree, so a matching child under an inactive panel
        // is not found.
        if (!gameObject.activeSelf)
        {
            return null;
        }
        if (gameObject.name == name)
        {
            return gameObject;
        }
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject found = FindActive(gameObject.transform.GetChild(i).gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static void Print(GameObject gameObject, int depth)
    {
        // Two spaces of indent per level below the printed object.
        string text = new string(' ', depth * 2) + gameObject.name;
        Vector3 position = gameObject.transform.position;
        // World position, left out when the object sits exactly at the origin.
        if (position.x != 0f || position.y != 0f || position.z != 0f)
        {
            text += " at " + position;
        }
        Quaternion rotation = gameObject.transform.rotation;
        // Only the turn about z is shown. For a pure z rotation the quaternion is (0, 0, sin(θ/2),
        // cos(θ/2)), so 2·atan2(z, w) gives θ back: 90° has z = w = 0.7071 and prints 90. The
        // result lies in (-360, 360], so the negated quaternion of that turn prints -270.
        double angle = Math.Round(2.0 * Math.Atan2(rotation.z, rotation.w) * 180.0 / Math.PI, 1);
        if (angle != 0.0)
        {
            text += " rotated " + angle.ToString(CultureInfo.InvariantCulture);
        }
        // Each component that Describe knows is appended after " | ", in the order GetComponents
        // returns them.
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            string shown = Describe(component);
            if (shown != null)
            {
                text += " | " + shown;
            }
        }
        Console.WriteLine(text);
        // Inactive children are left out together with their subtrees.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(i).gameObject.activeSelf)
            {
                Print(gameObject.transform.GetChild(i).gameObject, depth + 1);
            }
        }
    }

    /// <summary>
    /// What a component shows, or null.
    /// </summary>
    private static string Describe(Component component)
    {
        // Cases are tried from top to bottom, so the MonoBehaviour case, which prints only the
        // class name, is reached only by a component matching none of the cases above it. Anything
        // else yields null and is not printed.
        switch (component)
        {
            case Text label:
                return "text \"" + label.text + "\" " + ColourName(label.color);
            case Image image:
                return "image " + image.sprite;
            case SpriteRenderer renderer:
                return "sprite " + renderer.sprite;
            case Slider slider:
                return "slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
            case InputField field:
                return "input \"" + field.text + "\"";
            case Button button:
                return button.enabled ? "button" : "button disabled";
            case Animator animator:
                string state = animator.enabled ? "animator" : "animator off";
                // The state is shown only when not empty, then each bool parameter as name=value
                // in the dictionary's enumeration order.
                state += animator.state.Length > 0 ? " state " + animator.state : string.Empty;
                foreach (KeyValuePair<string, bool> entry in animator.bools)
                {
                    state += " " + entry.Key + "=" + entry.Value;
                }
                return state + (animator.trigger.Length > 0 ? " trigger " + animator.trigger : string.Empty);
            case AudioSource source:
                // A null clip is left out, and a null playing value prints stopped; anything else
                // is printed after "playing".
                return "audio" + (source.clip == null ? string.Empty : " clip " + source.clip) + " volume " + source.volume.ToString(CultureInfo.InvariantCulture) + (source.playing == null ? " stopped" : " playing " + source.playing);
            case MonoBehaviour script:
                return script.GetType().Name;
        }
        return null;
    }

    private static string ColourName(Color colour)
    {
        // This uses the stub's tolerant ==, which also compares alpha, so a half-transparent red
        // is not named red.
        if (colour == Color.red)
        {
            return "red";
        }
        if (colour == Color.yellow)
        {
            return "yellow";
        }
        // Green names this one shade only.
        if (colour == new Color(0.12f, 0.6f, 0.18f))
        {
            return "green";
        }
        // Any other colour prints its channels with up to two decimals and without alpha: (0.5,
        // 0.25, 1) gives rgb(0.5, 0.25, 1).
        return colour == new Color(1f, 1f, 1f) ? "white" : string.Format(CultureInfo.InvariantCulture, "rgb({0:0.##}, {1:0.##}, {2:0.##})", colour.r, colour.g, colour.b);
    }

    /// <summary>
    /// The components of that type on objects active in the hierarchy, in scene order.
    /// </summary>
    private static List<T> Active<T>()
    {
        List<T> found = new List<T>();
        foreach (Component component in Active(typeof(T)))
        {
            // The double cast is needed because T has no constraint. It cannot fail, since
            // Active(typeof(T)) returns only instances of T.
            found.Add((T)(object)component);
        }
        return found;
    }

    private static List<Component> Active(Type type)
    {
        List<Component> found = new List<Component>();
        // Scene order means roots in Engine.Roots order, each walked parent before children.
        foreach (GameObject root in Engine.Roots())
        {
            Collect(root, type, found);
        }
        return found;
    }

    private static void Collect(GameObject gameObject, Type type, List<Component> found)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            // IsInstanceOfType also matches subclasses, so a search for a base type gathers every
            // derived component.
            if (type.IsInstanceOfType(component))
            {
                found.Add(component);
            }
        }
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Collect(gameObject.transform.GetChild(i).gameObject, type, found);
        }
    }
}
