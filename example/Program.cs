// The host's part: opens the main menu, then follows one line of standard input at a time, as a tap
// on the UI or another script's call would come, and prints the screen after each.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Scenes.Setup runs first because OpenScene below looks up the scene's builder in
        // Engine.builders.
        Scenes.Setup();
        Engine.OpenScene("MainMenu");
        // OpenScene only builds the objects, so one frame is stepped to give their scripts Awake,
        // OnEnable and Start before the first screen is printed.
        Engine.Step(Engine.frameLength);
        PrintScreen();
        string line;
        // Each line is echoed, followed and then printed, until ReadLine gives null at the end of
        // input.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Follow(line.Trim());
            }
            catch (Exception exception)
            {
                // Method calls go through reflection, so their exceptions arrive wrapped and the
                // inner message is the useful one; a failed line never ends the loop.
                Console.WriteLine("cannot follow: " + (exception.InnerException ?? exception).Message);
            }
            PrintScreen();
        }
    }

    /// <summary>
    /// "wait SECONDS", "slide NAME VALUE", or "Name.Method [argument]", where Name is a component's
    /// type, a scene object's name or an engine class, and a method of several parameters takes
    /// them separated by commas. A field or property named instead of a method is printed.
    /// </summary>
    static void Follow(string line)
    {
        // Splitting at the first space only keeps the argument whole, so "Foo.Bar 1, 2" gives
        // "Foo.Bar" and "1, 2".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        if (words[0] == "wait")
        {
            // The seconds are rounded to whole frames by Engine.Step, so "wait 0.5" runs 25 frames
            // of 0.02.
            Engine.Step(float.Parse(rest, CultureInfo.InvariantCulture));
            return;
        }
        if (words[0] == "slide")
        {
            string[] parts = rest.Split(' ');
            // Setting Slider.value runs its onValueChanged handler, as a drag would; a name with
            // no object makes Find throw.
            Find(parts[0]).GetComponent<Slider>().value = float.Parse(parts[1], CultureInfo.InvariantCulture);
            return;
        }
        string[] names = words[0].Split('.');
        if (names.Length != 2)
        {
            throw new Exception("expected wait SECONDS, slide NAME VALUE or Name.Method [argument]");
        }
        // Candidates are ordered with active objects first; an object of that name contributes
        // itself and then its components, while any other object contributes its components of
        // that type name; a UnityEngine class of that name goes last, and the null from a missing
        // class is dropped.
        object[] targets = Engine.objects.OrderBy(gameObject => !gameObject.activeInHierarchy)
            .SelectMany(gameObject => gameObject.name == names[0] ? gameObject.GetComponents<object>().Prepend(gameObject) : gameObject.GetComponents<object>().Where(component => component.GetType().Name == names[0]))
            .Append(Type.GetType("UnityEngine." + names[0] + ", UnityEngine")).Where(target => target != null).ToArray();
        foreach (object target in targets)
        {
            // A Type candidate has static members only, so it is invoked with a null instance.
            Type type = target as Type ?? target.GetType();
            object instance = target is Type ? null : target;
            // Overloads without a string parameter are tried first, so "Foo.Bar 3" reaches
            // Bar(int) before Bar(string), which would accept any text.
            foreach (MethodInfo method in type.GetMethods().Where(method => method.Name == names[1]).OrderBy(method => method.GetParameters().Any(parameter => parameter.ParameterType == typeof(string))))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Only methods of two or more parameters have the argument split at commas; a
                // one-parameter method gets the whole text, commas included, and an empty argument
                // gives no values.
                string[] arguments = parameters.Length > 1 ? rest.Split(',') : rest == "" ? new string[0] : new[] { rest };
                object[] values;
                try
                {
                    // A missing trailing argument takes the parameter's default; without one, the
                    // out-of-range index or a failed conversion skips this overload, while other
                    // exceptions, such as Find failing on an unknown name, end the command.
                    values = parameters.Select((parameter, index) => index >= arguments.Length && parameter.HasDefaultValue ? parameter.DefaultValue : Convert(arguments[index].Trim(), parameter.ParameterType)).ToArray();
                }
                catch (Exception exception) when (exception is FormatException || exception is IndexOutOfRangeException)
                {
                    continue;
                }
                // Surplus arguments also reject the overload: "1, 2, 3" against two parameters
                // gives three arguments but two values.
                if (arguments.Length > values.Length)
                {
                    continue;
                }
                object result = method.Invoke(instance, values);
                // A method that returns an IEnumerator is run as a coroutine on its component
                // instead of being printed.
                if (result is IEnumerator routine)
                {
                    ((MonoBehaviour)target).StartCoroutine(routine);
                }
                else if (method.ReturnType != typeof(void))
                {
                    Console.WriteLine("= " + Describe(result));
                }
                // The first overload that binds ends the command, and later candidates are not
                // tried.
                return;
            }
            // When no method binds, a field or property of that name is read instead, but only
            // when no argument was given; otherwise the next candidate is tried.
            MemberInfo member = type.GetMember(names[1]).FirstOrDefault(found => found is FieldInfo || found is PropertyInfo);
            if (member != null && rest == "")
            {
                Console.WriteLine("= " + Describe(member is FieldInfo field ? field.GetValue(instance) : ((PropertyInfo)member).GetValue(instance)));
                return;
            }
        }
        // Reached only after every candidate failed to bind a method or to supply a readable
        // member.
        throw new Exception("nothing named " + names[0] + " has " + names[1] + (rest == "" ? "" : " taking '" + rest + "'"));
    }

    static object Convert(string argument, Type type)
    {
        // A Transform parameter is given as an object's name; anything else is parsed with the
        // invariant culture, so "1.5" reads the same in any locale.
        return type == typeof(Transform) ? Find(argument).transform : System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    static string Describe(object value)
    {
        // Collections print as "[a, b]"; strings are excluded because they enumerate as
        // characters, and a null prints as nothing.
        return value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : "" + value;
    }

    static GameObject Find(string name)
    {
        // An active object wins over an inactive one of the same name; First throws when no object
        // has that name.
        return Engine.objects.OrderBy(gameObject => !gameObject.activeInHierarchy).First(gameObject => gameObject.name == name);
    }

    /// <summary>
    /// The scene, time, texts, images, shown panels and buttons, and spawned objects with where the
    /// last one stands.
    /// </summary>
    static void PrintScreen()
    {
        GameObject[] active = Engine.objects.Where(gameObject => gameObject.activeInHierarchy).ToArray();
        // The player and firing parts are left out when no active Player-tagged object or main
        // camera is found.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Camera camera = Camera.main;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0}] timeScale {1} time {2:0.00}", Engine.scene, Time.timeScale, Time.time)
            + (player ? " | player at " + player.transform.position : "")
            + (camera ? " | firing animation " + camera.GetComponent<Animator>().GetBool("isFiring") : ""));
        Console.WriteLine("  texts: " + string.Join(" | ", active.Where(gameObject => gameObject.GetComponent<Text>()).Select(gameObject => gameObject.name + " '" + gameObject.GetComponent<Text>().text + "'")));
        Console.WriteLine("  images: " + string.Join(" | ", active.Select(gameObject => gameObject.GetComponent<Image>()).Where(image => image).Select(image =>
            string.Format(CultureInfo.InvariantCulture, "{0} fill {1:0.00} alpha {2:0.00}", image.gameObject.name, image.fillAmount, image.color.a) + (image.sprite ? " " + image.sprite.name : ""))));
        // Objects named in Scenes.shown are grouped by name, with "x3" marking three at once; only
        // the last of a group gets a position and facing, and only when it has no parent.
        Console.WriteLine("  shown: " + string.Join(", ", active.Where(gameObject => Scenes.shown.Contains(gameObject.name)).GroupBy(gameObject => gameObject.name).Select(group =>
            group.Key + (group.Count() > 1 ? " x" + group.Count() : "") + (group.Last().transform.parent ? "" : " at " + group.Last().transform.position + " facing " + group.Last().transform.eulerAngles))));
    }
}
