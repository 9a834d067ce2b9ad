// Stand-in for the host (the Unity player on the phone): chooses the data folder, starts the game-server
// stand-in, starts GameApp and runs frames; plays the user's taps and typing and prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Drives the game from a script file or the console instead of a device. Each line that is not
/// blank and does not start with # is echoed, played by Run and followed by one frame, so the next
/// command sees its effects. A failing command prints its message and the script goes on; quit or
/// the end of input exits the process.
/// </summary>
public static class PlayerMain
{
    public static GameServer server;

    static int Main(string[] args)
    {
        string data = "PlayerData", script = null;
        bool serve = true;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--no-server") serve = false;
            else script = args[i];
        }
        Start(data, serve, 0);
        TextReader input = script == null ? Console.In : new StreamReader(script);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Frames(1);
        }
        Environment.Exit(0);
        return 0;
    }

    /// <summary>
    /// Chooses the data folder, starts the server stand-in (at the config's ports, or at port and
    /// port + 1 when a port is given) and GameApp, and runs the first frame; configure may change
    /// the loaded config first.
    /// </summary>
    public static void Start(string data, bool serve, int port, Action<Gameconfigure> configure = null)
    {
        Directory.CreateDirectory(data);
        EngineHost.SetPersistentDataPath(Path.GetFullPath(data));
        GameApp app = new GameObject("GameApp").AddComponent<GameApp>();
        if (configure != null) configure(app.Gameconfigure);
        if (port != 0)
        {
            app.Gameconfigure.LoginServer.Port = port;
            app.Gameconfigure.GameServer.Port = port + 1;
        }
        if (serve) server = GameServer.Start(app.Gameconfigure.LoginServer.Port, app.Gameconfigure.GameServer.Port);
        Frames(1);
    }

    /// <summary>Runs frames, giving loopback replies a real millisecond each.</summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Thread.Sleep(1);
            EngineHost.Step(1);
        }
    }

    /// <summary>Plays one command line.</summary>
    public static void Run(string line)
    {
        string cmd = Head(line, out string rest);
        string path = Head(rest, out string tail);
        GameObject go;
        switch (cmd)
        {
            case "click":
                if ((go = Target(Unquote(rest))) == null) return;
                // A tap here has no screen position or hit test, unlike a real touch: press,
                // release and click go straight to the object named by its path.
                go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "type":
                UIInput field = Widget<UIInput>(path);
                if (field == null) return;
                field.text = Unquote(tail);
                field.SendMessage("OnInput", "\n", SendMessageOptions.DontRequireReceiver);
                break;
            case "select":
                UIPopupList popup = Widget<UIPopupList>(path);
                if (popup != null) popup.selection = Unquote(tail);
                break;
            case "drag":
                string[] d = tail.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (d.Length != 2) throw new FormatException("drag <path> <dx> <dy>");
                if ((go = Target(path)) == null) return;
                go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnDrag", new Vector2(Number(d[0]), Number(d[1])), SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                break;
            case "wait":
                Frames(Math.Max(1, (int)Math.Round(Number(rest) / Time.fixedDeltaTime)));
                break;
            case "show":
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
                    if (t.parent == null) Show(t, 0);
                break;
            case "android":
                if ((go = Target("SDKManager")) != null) go.SendMessage(path, Unquote(tail));
                break;
            case "server":
                if (server == null) Console.WriteLine("no game server runs (--no-server)");
                else if (!server.Push(GameServer.BuildMessage(path, Words(tail)))) Console.WriteLine("no client is connected");
                break;
            default:
                Console.WriteLine("unknown command: " + cmd);
                break;
        }
    }

    static GameObject Target(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) Console.WriteLine("no active object: " + path);
        return go;
    }

    static T Widget<T>(string path) where T : Component
    {
        GameObject go = Target(path);
        if (go == null) return null;
        T widget = go.GetComponent<T>();
        if (widget == null) Console.WriteLine(path + " has no " + typeof(T).Name);
        return widget;
    }

    /// <summary>The stand-in renderer: one line per active node with what it shows.</summary>
    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is Behaviour b && !b.enabled) continue;
            if (c is UILabel label) line.Append(" label=").Append(Quote(label.text));
            else if (c is UIInput field) line.Append(" input=").Append(Quote(field.text));
            else if (c is UISprite sprite) line.Append(" sprite=").Append(sprite.spriteName);
            else if (c is UICheckbox box) line.Append(box.isChecked ? " [x]" : " [ ]");
            else if (c is UISlider slider) line.Append(" slider=").Append(slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
            else if (c is UIPopupList popup) line.Append(" popup=").Append(Quote(popup.selection));
        }
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, depth + 1);
    }

    static string Quote(string text)
    {
        return "\"" + (text ?? "").Replace("\n", "\\n") + "\"";
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>The first word (a "quoted" word may hold spaces) and the rest of the line.</summary>
    static string Head(string text, out string rest)
    {
        text = text.TrimStart();
        int end = text.StartsWith("\"") ? text.IndexOf('"', 1) + 1 : text.IndexOf(' ');
        if (end <= 0) end = text.Length;
        rest = text.Substring(end).Trim();
        return Unquote(text.Substring(0, end));
    }

    static string Unquote(string text)
    {
        return text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
    }

    /// <summary>Splits field=value words; quotes keep spaces in a value and are dropped.</summary>
    static List<string> Words(string text)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false;
        foreach (char ch in text + " ")
        {
            if (ch == '"') quoted = !quoted;
            else if (ch != ' ' || quoted) word.Append(ch);
            else if (word.Length > 0)
            {
                words.Add(word.ToString());
                word.Clear();
            }
        }
        return words;
    }
}
