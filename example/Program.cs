// The start: does the engine host's part. It sets the build list, loads the boot scene, then runs
// one frame for each line on standard input, with that line's command inside the frame as a tap:
//   Target.Member [value ...]  a click on a handler, or a field or property set to the value
//   wait SECONDS               frames for that much game time
//   look                       after the frame, the scene and each active object with its components' state
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

bool quit = false;
Application.quitting += () => quit = true;
Engine.Scenes = Scenes.List;
Engine.Load(0);

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line);
    if (words[0] == "wait")
    {
        double seconds = words.Length > 1 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 0;
        for (int frame = 0; frame < Math.Round(seconds / 0.02); frame++)
            Engine.Frame();
    }
    else if (words[0] == "look")
    {
        // What the player sees: the screen as the frame leaves it.
        Engine.Frame();
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (var root in Engine.Objects.Where(o => o.transform.parent == null).ToList())
            Look(root, "");
    }
    else
        Engine.Frame(() => Command(words));
}

static void Command(string[] words)
{
    int dot = words[0].IndexOf('.');
    object target = dot > 0 ? Find(words[0][..dot]) : null;
    if (target == null)
    {
        Console.WriteLine("no such target: " + words[0]);
        return;
    }
    string member = words[0][(dot + 1)..];
    var values = words.Skip(1).ToArray();
    // On an object's name, the member is the object's own or one of its components'.
    var candidates = target is GameObject gameObject
        ? new object[] { gameObject }.Concat(gameObject.GetComponents<Component>())
        : new[] { target };
    foreach (var candidate in candidates)
    {
        var type = candidate.GetType();
        var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == member && m.GetParameters().Length >= values.Length)
            .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
        try
        {
            if (method != null)
            {
                var parameters = method.GetParameters();
                method.Invoke(candidate, parameters.Select((p, i) => i < values.Length ? Convert(values[i], p.ParameterType) : null).ToArray());
                return;
            }
            var value = string.Join(" ", values);
            if (type.GetProperty(member) is PropertyInfo property)
            {
                property.SetValue(candidate, Convert(value, property.PropertyType));
                return;
            }
            if (type.GetField(member) is FieldInfo field)
            {
                field.SetValue(candidate, Convert(value, field.FieldType));
                return;
            }
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
            return;
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException)
        {
            Console.WriteLine($"cannot use {string.Join(" ", values)} for {words[0]}: {e.Message}");
            return;
        }
    }
    Console.WriteLine("no such member: " + words[0]);
}

// A component type (the first such component, one on an active object if there is one), else an
// object's name, active or not.
static object Find(string name)
{
    var components = Engine.Objects.SelectMany(o => o.GetComponents<Component>()).Where(c => c.GetType().Name == name).ToList();
    return (object)components.FirstOrDefault(c => c.gameObject.activeInHierarchy)
        ?? (object)components.FirstOrDefault()
        ?? Engine.Objects.FirstOrDefault(o => o.name == name);
}

static object Convert(string value, Type type) =>
    type.IsEnum ? Enum.Parse(type, value, true) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

static void Look(GameObject gameObject, string indent)
{
    if (!gameObject.activeSelf)
        return;
    var states = gameObject.GetComponents<Component>().Select(c => c.ToString()).Where(s => s != "");
    Console.WriteLine((indent + gameObject.name + ": " + string.Join(", ", states)).TrimEnd());
    foreach (var child in Engine.Objects.Where(o => o.transform.parent == gameObject.transform).ToList())
        Look(child, indent + "  ");
}
