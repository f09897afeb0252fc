// The host example: plays the engine's part. It loads scene 0 and reads a player's input, one command a line:
// METHOD [ARG] (a UI button), trigger TAG, wait SECONDS, show NAME, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Load calls this, so it is set first.
        Engine.buildScene = Scenes.Build;
        Engine.Load(0);
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Piped input is echoed so each command sits beside its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (line.Trim() == "quit") break;
            Command(line);
        }
    }

    public static void Command(string line)
    {
        // Two parts at most, so an argument may hold spaces.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1].Trim() : null;
        // Invariant culture reads "0.5" on any locale; a wait whose number does not parse falls
        // through to Button and is reported unknown.
        if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
            return;
        }
        if (words[0] == "trigger" && arg != null) Trigger(arg);
        else if (words[0] == "show" && arg != null) Show(arg);
        else Button(words[0], arg);
        // One frame after each command but wait, so Update and due invokes react at once.
        Engine.Frame();
    }

    /// <summary>The car enters the active trigger object with that tag.</summary>
    public static void Trigger(string tag)
    {
        GameObject car = GameObject.FindGameObjectWithTag("car");
        Collider trigger = GameObject.FindGameObjectWithTag(tag)?.GetComponent<Collider>();
        if (car == null || trigger == null)
        {
            Engine.Say("no car or no active trigger tagged " + tag);
            return;
        }
        // A snapshot, as a handler may change the component list.
        foreach (MonoBehaviour script in car.components.OfType<MonoBehaviour>().ToList())
            Engine.Send(script, "OnTriggerEnter", trigger);
    }

    static void Button(string method, string arg)
    {
        MonoBehaviour controller = Engine.objects.Select(o => (MonoBehaviour)o.GetComponent<mainmenu>() ?? o.GetComponent<gamePlay>()).FirstOrDefault(c => c != null);
        // DeclaredOnly keeps inherited members such as Invoke from being called as buttons.
        MethodInfo m = controller?.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        ParameterInfo[] parameters = m?.GetParameters();
        // An argument is needed exactly when the method takes one parameter.
        if (m == null || parameters.Length > 1 || (parameters.Length == 1) != (arg != null))
        {
            Engine.Say("unknown command: " + method + (arg == null ? "" : " " + arg));
            return;
        }
        if (parameters.Length == 0) Engine.Send(controller, method);
        else if (parameters[0].ParameterType == typeof(string)) Engine.Send(controller, method, arg);
        else if (int.TryParse(arg, out int number)) Engine.Send(controller, method, number);
        else Engine.Say(method + " takes a whole number");
    }

    /// <summary>Finds an object by name, or by the end of its path such as vehicle1/parachute; an active one first.</summary>
    public static GameObject Find(string name)
    {
        // The leading slash lets "parachute" match vehicle1/parachute but not anotherparachute.
        // Ranks: active, then hidden under a shown parent, then under a hidden one.
        return Engine.objects.Where(o => ("/" + PathOf(o)).EndsWith("/" + name))
            .OrderBy(o => o.activeInHierarchy ? 0 : o.transform.parent == null || o.transform.parent.gameObject.activeInHierarchy ? 1 : 2)
            .FirstOrDefault();
    }

    static string PathOf(GameObject o)
    {
        return o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;
    }

    /// <summary>Prints what an inspector would: the active state, then each component's plain public values.</summary>
    static void Show(string name)
    {
        GameObject g = Find(name);
        if (g == null)
        {
            Engine.Say("nothing named " + name);
            return;
        }
        Engine.Say(PathOf(g) + ": " + (g.activeSelf ? "active" : "inactive") + ", tag " + g.tag + ", position " + g.transform.position
            + ", rotation " + g.transform.rotation + ", scale " + g.transform.localScale);
        // Skips the Transform, always first and printed above.
        foreach (Component c in g.components.Skip(1))
        {
            // Names and Component's own properties are already printed; indexers and collections
            // other than strings are dropped.
            var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => (f.Name, f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.DeclaringType != typeof(Component) && p.GetIndexParameters().Length == 0)
                    .Select(p => (p.Name, p.GetValue(c))))
                .Where(v => !(v.Item2 is System.Collections.IEnumerable) || v.Item2 is string || v.Item2 is UnityEngine.Object)
                .Select(v => v.Item1 + " " + Plain(v.Item2));
            Engine.Say("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    static string Plain(object value)
    {
        if (value == null) return "none";
        if (value is Component c) return c.gameObject.name;
        if (value is UnityEngine.Object o) return o.name;
        // Lower case; Convert would give True.
        if (value is bool b) return b ? "true" : "false";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
