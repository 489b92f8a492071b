/*
 * Turns text commands into changes of the engine's static state, and each command back into one
 * printed line. Main passes every standard-input line to Run until input ends. Run does one of
 * four things: sets the held keys or the mouse, steps the frame loop, sends a trigger, collision
 * or mouse message to an object's scripts, or describes an object. Load must come first: it resets
 * input and loads SampleScene, which is built at once because Load runs outside a frame. A bad
 * argument raises an ArgumentException, which becomes an "error:" line, so that command does not
 * end the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part, which Unity would do: builds SampleScene, then reads one command a line and prints what it shows.
public static class Program
{
    /// <summary>
    /// Seconds per simulated frame, so "wait 1" steps 50 frames.
    /// </summary>
    const float FrameTime = 0.02f;
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var output = Run(line);
            if (output != null)
                Console.WriteLine(output);
        }
    }

    public static void Load()
    {
        Input.heldKeys.Clear();
        Input.mousePosition = Vector3.zero;
        SceneManager.Register("SampleScene", SampleScene.Build);
        SceneManager.LoadScene("SampleScene");
    }

    // Runs one command and returns the line it prints, or null for a blank line or a comment.
    public static string Run(string line)
    {
        // Runs of spaces count as one separator, so "wait  1" reads the same as "wait 1"; tabs are
        // not separators.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A line is skipped when its first word starts with #, even if no space follows the #.
        if (words.Length == 0 || words[0].StartsWith('#'))
            return null;
        try
        {
            switch (words[0])
            {
                case "keys":
                    // Each name is parsed as a KeyCode, so an unknown name throws
                    // ArgumentException before the held set changes; "keys" alone releases every
                    // key.
                    var keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
                    Input.heldKeys.Clear();
                    Input.heldKeys.UnionWith(keys);
                    return "keys held: " + string.Join(" ", keys);
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0);
                    return "mouse at " + Input.mousePosition;
                case "wait":
                    // The frame count is seconds over FrameTime, rounded to nearest with ties to
                    // even. So "wait 0.5" gives 25 frames, while "wait 0.01" gives 0.5, which
                    // rounds to 0 and leaves time unchanged. A negative wait steps nothing.
                    for (var frames = MathF.Round(Number(words, 1) / FrameTime); frames > 0; frames--)
                        PlayerLoop.Step(FrameTime);
                    return "time " + Time.time.ToString("F2", Invariant);
                // The first argument receives the message and the second supplies the other party:
                // "enter slug berry1" calls OnTriggerEnter on slug's scripts with berry1's
                // Collider. The second object is resolved before Send looks up the receiver.
                case "enter": return Send(words, "OnTriggerEnter", Find(words, 2).GetComponent<Collider>());
                case "exit": return Send(words, "OnTriggerExit", Find(words, 2).GetComponent<Collider>());
                case "hit": return Send(words, "OnCollisionEnter", new Collision(Find(words, 2)));
                case "unhit": return Send(words, "OnCollisionExit", new Collision(Find(words, 2)));
                // Mouse messages carry no argument, so only the receiving object is needed.
                case "press": return Send(words, "OnMouseDown", null);
                case "release": return Send(words, "OnMouseUp", null);
                case "show": return Show(Find(words, 1));
                default: return $"error: unknown command {words[0]}";
            }
        }
        catch (ArgumentException e)
        {
            return "error: " + e.Message;
        }
    }

    /// <summary>
    /// A missing argument names the command and the index, e.g. "wait needs 1 argument(s)".
    /// </summary>
    static string Word(string[] words, int index) =>
        index < words.Length ? words[index] : throw new ArgumentException($"{words[0]} needs {index} argument(s)");

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on any machine locale.
    /// </summary>
    static float Number(string[] words, int index) =>
        float.TryParse(Word(words, index), NumberStyles.Float, Invariant, out var number) ? number : throw new ArgumentException($"{words[index]} is not a number");

    static GameObject Find(string[] words, int index) =>
        GameObject.Find(Word(words, index)) ?? throw new ArgumentException($"no object named {words[index]}");

    static string Send(string[] words, string message, object value)
    {
        Find(words, 1).SendMessage(message, value);
        return $"{words[1]} got {message}";
    }

    // One line: place, rotation, parent, then what each component holds.
    static string Show(GameObject gameObject)
    {
        var transform = gameObject.transform;
        var parts = new List<string> { $"{gameObject.name} at {transform.position} rotation {transform.eulerAngles} parent {Value(transform.parent)}" };
        // Skip(1) drops the Transform, which the GameObject constructor adds as the first
        // component. The MonoBehaviour case lists a script's public fields through reflection,
        // each formatted by Value.
        foreach (var component in gameObject.GetComponents<Component>().Skip(1))
            parts.Add(component.GetType().Name + component switch
            {
                Animator animator => string.Concat(new[] { "isWalking", "isAngry", "isMovingObject" }.Select(name => $" {name}={animator.GetBool(name)}")),
                AudioSource sound => sound.isPlaying ? " playing" : " stopped",
                Canvas canvas => " enabled=" + canvas.enabled,
                Collider collider => " enabled=" + collider.enabled,
                Renderer renderer => $" enabled={renderer.enabled}" + string.Concat(renderer.materials.Select(material => " " + Value(material))),
                Light light => " intensity=" + Value(light.intensity),
                Rigidbody body => $" gravity={body.useGravity} constraints={body.constraints} velocity={body.velocity}",
                FixedJoint joint => " connectedBody=" + Value(joint.connectedBody),
                LineRenderer line => string.Concat(Enumerable.Range(0, line.positionCount).Select(index => " " + line.GetPosition(index))),
                MonoBehaviour script => string.Concat(script.GetType().GetFields().Select(field => $" {field.Name}={Value(field.GetValue(script))}")),
                _ => "",
            });
        return string.Join("; ", parts);
    }

    /// <summary>
    /// Component and Material are matched before the general UnityEngine.Object case, so a
    /// component prints its GameObject's name and a material prints its colours. Floats use two
    /// decimals, so 0.5 prints as 0.50.
    /// </summary>
    static string Value(object value) => value switch
    {
        null => "none",
        Component component => component.gameObject.name,
        Material material => material.name + string.Concat(material.colors.Select(color => $" {color.Key}={color.Value}")),
        Material[] materials => "[" + string.Join(" ", materials.Select(Value)) + "]",
        UnityEngine.Object named => named.name,
        float number => number.ToString("F2", Invariant),
        _ => value.ToString(),
    };
}
