// The program's start: builds the scene, runs its first frame, then takes commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Builds the scene and steps one 1/30 s frame before any command is read; the loop ends where
    /// ReadLine gives null, at end of input.
    /// </summary>
    public static void Main()
    {
        Scene.Build();
        Engine.Frame(1 / 30f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // a word, or words in quotes: "Items/Scroll View/Grid"
            string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            // A blank line yields no words and is skipped.
            if (words.Length == 0) continue;
            // Any failure is printed and reading goes on with the next line, whether it is too few
            // words, a bad number or an unknown path.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Reflection calls such as PropertyInfo.SetValue wrap a thrown exception in
                // TargetInvocationException, so the inner exception's message is shown.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    /// <summary>
    /// Dispatches on the first word and reads later words by index, so a command given too few
    /// words throws IndexOutOfRangeException, which Main reports.
    /// </summary>
    private static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                // frames N steps N frames of 1/30 s each; zero or a negative count steps none.
                for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(1 / 30f);
                break;
            case "send":
                // The optional fourth word is passed as a string argument; without it the argument
                // is null.
                Scene.Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "trigger":
                string method = w[1] == "enter" ? "OnTriggerEnter" : w[1] == "stay" ? "OnTriggerStay" : w[1] == "exit" ? "OnTriggerExit" : throw new ArgumentException("trigger enter|stay|exit PATH OTHER");
                // E.g. trigger enter GameController/Player/KnifeRange Zombie1 passes Zombie1's
                // Collider, and KnifeRange lists Zombie1 because it is tagged Enemy.
                Scene.Find(w[2]).SendMessage(method, Scene.Find(w[3]).GetComponent<Collider>());
                break;
            case "hit":
                // hit Zombie1 GameController/Player wraps the player's Collider in a Collision and
                // sends it to Zombie.OnCollisionEnter.
                Scene.Find(w[1]).SendMessage("OnCollisionEnter", new Collision(Scene.Find(w[2]).GetComponent<Collider>()));
                break;
            case "set":
                Set(Scene.Find(w[1]), w[2], w[3]);
                break;
            case "move":
                // Numbers use the invariant culture, so 1.5 is accepted and 1,5 is not.
                Scene.Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "show":
                Show(Scene.Find(w[1]));
                break;
            case "pref":
                // The key is read as a string, then as an int, then as a float; int.MinValue is
                // the default that marks the key as holding no int.
                Console.WriteLine(!PlayerPrefs.HasKey(w[1]) ? w[1] + " is not saved"
                    : w[1] + " = " + (PlayerPrefs.GetString(w[1], null) ?? (PlayerPrefs.GetInt(w[1], int.MinValue) != int.MinValue
                        ? PlayerPrefs.GetInt(w[1]).ToString() : PlayerPrefs.GetFloat(w[1]).ToString(CultureInfo.InvariantCulture))));
                break;
            default:
                Console.WriteLine("unknown command: " + w[0] + " (frames, send, trigger, hit, set, move, show, pref)");
                break;
        }
    }

    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // A widget moved or typed in, or another public field or property of a plain type, on the first component that has it.
    private static void Set(GameObject go, string name, string value)
    {
        // The first component in GetComponents order that has a matching public field or writable
        // property of a plain type takes the value, and the loop returns there; a field is
        // preferred over a property of the same name.
        foreach (Component c in go.GetComponents<Component>())
        {
            FieldInfo field = c.GetType().GetField(name);
            PropertyInfo property = c.GetType().GetProperty(name);
            Type type = field?.FieldType ?? (property != null && property.CanWrite ? property.PropertyType : null);
            if (type == null || !IsPlain(type)) continue;
            // E.g. set GameController/Player id 1001 stores the int 1001; text that does not
            // convert throws, and Main reports it.
            object converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (field != null) field.SetValue(c, converted);
            else property.SetValue(c, converted);
            return;
        }
        Console.WriteLine("no component of " + go.name + " has " + name);
    }

    /// <summary>
    /// Only primitives and string count, so colors and vectors cannot be set this way; move sets
    /// the position.
    /// </summary>
    private static bool IsPlain(Type type) => type.IsPrimitive || type == typeof(string);

    private static void Show(GameObject go)
    {
        Console.WriteLine(FormattableString.Invariant($"{go.name}: active {go.activeSelf}, in hierarchy {go.activeInHierarchy}, position {go.transform.position}, rotation {go.transform.eulerAngles}, scale {go.transform.localScale}"));
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Gathers public instance fields and properties, leaving out properties declared
            // directly on Component or UnityEngine.Object, keeps only plain, Color and Vector3
            // values, and adds a renderer's material color.
            var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, f.FieldType, Value: f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
                    .Select(p => (p.Name, p.PropertyType, Value: p.GetValue(c))))
                .Where(v => IsPlain(v.Item2) || v.Item2 == typeof(Color) || v.Item2 == typeof(Vector3))
                .Select(v => v.Name + " = " + Convert.ToString(v.Value, CultureInfo.InvariantCulture))
                .Concat(c is Renderer r ? new[] { "material.color = " + r.material.color } : Array.Empty<string>());
            // Prints the component's type name, then name = value pairs joined by commas, indented
            // two spaces.
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }
}
