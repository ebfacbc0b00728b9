/*
 * Drives the game from standard input: each line is a command that sets or calls members on named
 * objects, presses keys, fires triggers, runs frames or prints objects. After every command one
 * frame runs, and a second when a scene loaded in that frame, tracked by a flag that the
 * sceneLoaded handler sets and Run clears. Members are found by reflection on the object's
 * components, and text is converted to their types. Errors are printed and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The game's start: runs the engine and does what a player does, from commands, one a line.
/// </summary>
public static class Commands
{
    private static bool _loaded;

    static Commands()
    {
        // Set on any load; Run clears it before its frame, so a true value afterwards means that
        // frame loaded a scene.
        SceneManager.sceneLoaded += (scene, mode) => _loaded = true;
    }

    private static void Main()
    {
        Scenes.Register();
        Engine.Start();
        Engine.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>
    /// Runs one command, then one frame (two when it loads a scene, so that the scene's objects have started): <c>&lt;object&gt; &lt;member&gt; [value]</c>, <c>key &lt;KeyCode&gt; down|up</c>,
    /// <c>touch &lt;object&gt; &lt;other&gt;</c>, <c>frames &lt;n&gt;</c> (n frames in all) or <c>show [object]</c>.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // An empty or all-space line gives no words, matches null and only runs the frame.
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "key":
                    // Any third word other than down releases the key.
                    Input.SetKey(Enum.Parse<KeyCode>(words[1]), words[2] == "down");
                    break;
                case "touch":
                    // Calls OnTriggerEnter on the first object's scripts with the second's
                    // collider, as when a car enters a waypoint's trigger.
                    Find(words[1]).SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
                    break;
                case "frames":
                    // One less because Run itself ends with a frame: frames 5 runs 4 here and 1
                    // after.
                    Engine.RunFrames(int.Parse(words[1]) - 1);
                    break;
                case "show" when words.Length == 1:
                    // Only roots with no hide flags are listed, so objects hidden from the
                    // hierarchy are left out.
                    foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.gameObject.hideFlags == HideFlags.None))
                    {
                        ShowTree(root, "");
                    }

                    break;
                case "show":
                    Show(Find(words[1]));
                    break;
                default:
                    Call(Find(words[0]), words[1], words.Length > 2 ? words[2] : null);
                    break;
            }
        }
        catch (Exception e)
        {
            // Members called by reflection wrap their exception, so the inner one's message is
            // shown when there is one.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }

        _loaded = false;
        Engine.RunFrame();
        if (_loaded)
        {
            Engine.RunFrame();
        }
    }

    private static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects, so an inactive screen cannot be named.
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    private static void Call(GameObject target, string member, string value)
    {
        foreach (Component component in target.GetComponents<Component>())
        {
            Type type = component.GetType();
            // On each component in turn, a method with the matching parameter count wins over a
            // settable property, which wins over a public field; the first component with any
            // match takes the command.
            MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (value == null ? 0 : 1));
            PropertyInfo property = type.GetProperty(member);
            FieldInfo field = type.GetField(member);
            if (method != null)
            {
                method.Invoke(component, value == null ? null : new[] { Parse(value, method.GetParameters()[0].ParameterType) });
                return;
            }

            if (property?.GetSetMethod() != null)
            {
                property.SetValue(component, Parse(value, property.PropertyType));
                return;
            }

            if (field != null)
            {
                field.SetValue(component, Parse(value, field.FieldType));
                return;
            }
        }

        throw new ArgumentException($"no member {member} on {target.name}");
    }

    private static object Parse(string value, Type type)
    {
        // Enum names ignore case, and other values use the invariant culture, so 0.5 reads the
        // same on every machine.
        return type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    private static void ShowTree(Transform transform, string indent)
    {
        // An inactive object is skipped with all its children.
        if (transform.gameObject.activeSelf)
        {
            Console.WriteLine(indent + transform.name);
            foreach (Transform child in transform)
            {
                ShowTree(child, indent + "  ");
            }
        }
    }

    private static void Show(GameObject target)
    {
        Console.WriteLine($"{target.name} position = {Format(target.transform.position)}");
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Stops below the engine's base types, so only the component's own classes are
            // printed; DeclaredOnly prints each member once, at its declaring class.
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                foreach ((string name, object value) in type.GetFields(flags).Select(f => (f.Name, f.GetValue(component)))
                    .Concat(type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, p.GetValue(component)))))
                {
                    Console.WriteLine($"  {component.GetType().Name}.{name} = {Format(value)}");
                }
            }
        }
    }

    private static string Format(object value)
    {
        // Engine objects print by name and destroyed ones as null; arrays are formatted item by
        // item, so an array of transforms prints their names.
        return value switch
        {
            null => "null",
            Object obj => obj ? obj.name : "null",
            Vector3 vector => FormattableString.Invariant($"({vector.x}, {vector.y}, {vector.z})"),
            Array array => "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]",
            _ => Convert.ToString(value, CultureInfo.InvariantCulture)
        };
    }
}
