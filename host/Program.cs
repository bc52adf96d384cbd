// The console host: it plays the engine's part. It starts the engine stand-in on the layout's first scene and reads
// one command a line from standard input (wait, call, click, drag, key, pause, example, show, quit), printing Debug.Log
// lines as they come.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static int Main(string[] args)
    {
        // Both the running thread and threads started later format and parse numbers without the
        // machine's locale, so the "= " results and logged values always use a dot as the decimal
        // point.
        System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // The save folder defaults to "savedata" and "--data PATH" replaces it. A trailing
        // "--data" with no value is ignored, and when the flag appears twice the last one wins.
        string data = "savedata";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = args[i + 1];

        TimeServer.DaytimeServer.Start();
        Engine.Start(data);
        string line;
        // QuitRequested is checked before each read, so once a quit command runs, no further line
        // is taken from input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with '#' are skipped without being echoed, which lets
            // a command script carry its own comments.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Methods run through reflection throw their errors wrapped, so the inner message
                // is printed when there is one. A failing command, including one missing its
                // arguments, is reported and the session goes on.
                Console.WriteLine("! " + (e.InnerException ?? e).Message);
            }
        }
        // If input ends without a quit command, the engine is still quit here, and only once.
        if (!Engine.QuitRequested) Engine.Quit();
        return 0;
    }

    static void Run(string line)
    {
        // The line is already trimmed and non-empty, so words[0] exists. rest is everything after
        // the command word, which keeps paths and type names that contain spaces whole for click
        // and show.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "call":
                Call(words[1], words.Skip(2).ToArray());
                break;
            case "click":
                Click(rest);
                break;
            case "drag":
                Drag(words[1], words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray());
                break;
            case "key":
                // The key name is matched ignoring case (e.g. "key space" gives KeyCode.Space),
                // and one engine step follows the press.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Engine.Step();
                break;
            case "pause":
                Engine.SetPaused(bool.Parse(words[1]));
                break;
            case "example":
                if (words[1] == "sdk") SdkExample.Run();
                else Console.WriteLine("! unknown example: " + words[1] + " (sdk)");
                break;
            case "show":
                Show(rest);
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                Console.WriteLine("! unknown command: " + words[0] + " (wait S, call Type.Method args, click PATH, drag PATH x1 y1 x2 y2 ..., key NAME, pause true|false, example sdk, show [PATH|Type], quit)");
                break;
        }
    }

    /// <summary>The active objects in hierarchy order, so that the N-th cell of a table is its row N.</summary>
    static IEnumerable<GameObject> ActiveObjects()
    {
        return Engine.Roots().Where(r => r.activeInHierarchy).SelectMany(Below);
    }

    /// <summary>
    /// Walks the tree depth-first, each parent before its children. An inactive object ends the
    /// walk there, so none of its subtree is listed.
    /// </summary>
    static IEnumerable<GameObject> Below(GameObject go)
    {
        if (!go.activeInHierarchy) yield break;
        yield return go;
        foreach (Transform child in go.transform)
            foreach (GameObject g in Below(child.gameObject)) yield return g;
    }

    static List<Component> Active(Type type)
    {
        // Returns components of the type or a subtype in hierarchy order, then component order.
        // Disabled Behaviours are dropped, while components that are not Behaviours are always
        // kept.
        return ActiveObjects().SelectMany(g => g.GetComponents<Component>())
            .Where(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)).ToList();
    }

    static void Call(string target, string[] args)
    {
        // The split is at the last dot, so namespaced types work. For example,
        // "CalviNor.SimplePopup#1.Close" calls Close on the second active SimplePopup.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
        int index = 0;
        int hash = typeName.IndexOf('#');
        if (hash >= 0)
        {
            index = int.Parse(typeName.Substring(hash + 1), CultureInfo.InvariantCulture);
            typeName = typeName.Substring(0, hash);
        }
        Type type = Layout.ResolveType(typeName);
        List<Component> found = Active(type);
        // A static method also needs an active instance of the type before it can be called.
        if (index >= found.Count) throw new InvalidOperationException("no active " + typeName + (hash >= 0 ? " #" + index : ""));
        Component component = found[index];
        // Public instance and static methods, inherited ones included, qualify when their required
        // parameters fit within the given arguments. The one with the fewest parameters wins. For
        // example, with one argument, Foo(int) is chosen over Foo(int, bool = false).
        MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
            .Where(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length)
            .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
        if (m == null) throw new InvalidOperationException("no public method " + typeName + "." + method + " taking " + args.Length + " argument(s)");
        ParameterInfo[] ps = m.GetParameters();
        object[] values = new object[ps.Length];
        // Parameters with no matching argument take their declared default value.
        for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
        object result = m.Invoke(m.IsStatic ? null : component, values);
        // Only non-void results are printed, with a null result shown as "null".
        if (m.ReturnType != typeof(void)) Console.WriteLine("= " + (result ?? "null"));
    }

    /// <summary>
    /// Enum names and booleans are matched ignoring case. Every other type goes through ChangeType
    /// with the invariant culture, so "1.5" becomes a float.
    /// </summary>
    static object Convert(string word, Type type)
    {
        if (type == typeof(string)) return word;
        if (type.IsEnum) return Enum.Parse(type, word, true);
        if (type == typeof(bool)) return bool.Parse(word);
        return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    public static void Click(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null) throw new InvalidOperationException("no active object at " + path);
        // The object's transform position stands as both the mouse position and the pointer
        // position.
        Input.mousePosition = go.transform.position;
        var data = new PointerEventData(null) { position = go.transform.position };
        var button = go.GetComponent<UnityEngine.UI.Button>();
        // An enabled Button gets only a click, and only while interactable. Neither case falls
        // through to the handlers below.
        if (button != null && button.enabled)
        {
            if (button.IsInteractable()) button.OnPointerClick(data);
            else Console.WriteLine("! the button is not interactable");
            return;
        }
        bool handled = false;
        // Only the object's own handlers run, in down, up, click order. SendMessage is the
        // fallback when the object has none.
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) { h.OnPointerDown(data); handled = true; }
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) { h.OnPointerUp(data); handled = true; }
        foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) { h.OnPointerClick(data); handled = true; }
        if (!handled) go.SendMessage("OnMouseDown");
    }

    /// <summary>A drag on the object at PATH through screen points: pointer down at the first, a frame and a drag
    /// to each next one, then pointer up, with Input.mousePosition following.</summary>
    public static void Drag(string path, params float[] xy)
    {
        GameObject go = Engine.Find(path);
        if (go == null) throw new InvalidOperationException("no active object at " + path);
        // The coordinates must come in pairs and give at least two points.
        if (xy.Length < 4 || xy.Length % 2 != 0) throw new InvalidOperationException("drag takes two points or more: x1 y1 x2 y2 ...");
        var data = new PointerEventData(null) { position = new Vector2(xy[0], xy[1]) };
        Input.mousePosition = data.position;
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        // For example, "drag P 0 0 10 0 20 5" gives pointer down at (0,0), then a step and a drag
        // with delta (10,0), then a step and a drag with delta (10,5), then a step and pointer up
        // at (20,5).
        for (int i = 2; i < xy.Length; i += 2)
        {
            Engine.Step();
            var point = new Vector2(xy[i], xy[i + 1]);
            data.delta = point - data.position;
            data.position = point;
            Input.mousePosition = point;
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
        }
        Engine.Step();
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
    }

    static void Show(string what)
    {
        IEnumerable<GameObject> tops;
        // With no argument, every active root is printed. Otherwise a path is tried first, then a
        // type name, which prints each object carrying an active component of that type once.
        if (what.Length == 0) tops = Engine.Roots().Where(r => r.activeInHierarchy);
        else
        {
            GameObject at = Engine.Find(what);
            if (at != null) tops = new[] { at };
            else tops = Active(Layout.ResolveType(what)).Select(c => c.gameObject).Distinct();
        }
        foreach (GameObject top in tops) Print(top, 0);
        // The popup line is printed after every show, even when the tree printed does not hold the
        // popups.
        var popups = Active(typeof(CalviNor.SimplePopup)).Select(p => p.gameObject.name).ToList();
        Console.WriteLine("popups: " + (popups.Count == 0 ? "none" : string.Join(", ", popups)));
    }

    static void Print(GameObject go, int depth)
    {
        var texts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            // Any component with a string property named "text" is read. Disabled Behaviours and
            // empty texts are skipped.
            PropertyInfo p = c.GetType().GetProperty("text", typeof(string));
            if (p != null && !(c is Behaviour b && !b.enabled))
            {
                string t = (string)p.GetValue(c);
                // Newlines are escaped so each object stays on one output line, indented two
                // spaces per level.
                if (!string.IsNullOrEmpty(t)) texts.Add("\"" + t.Replace("\n", "\\n") + "\"");
            }
        }
        Console.WriteLine(new string(' ', depth * 2) + go.name + (texts.Count > 0 ? ": " + string.Join(" ", texts) : ""));
        foreach (Transform child in go.transform)
            if (child.gameObject.activeInHierarchy) Print(child.gameObject, depth + 1);
    }
}
