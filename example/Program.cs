// The start: does the host's part for the game's scenes. It loads the scene named on the command line
// (battle by default), then reads one command a line and prints what changed on screen and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static List<string> log = new List<string>();
    static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    public static void Main(string[] args)
    {
        Scenes.Register();
        Application.logMessageReceived += (message, stackTrace, type) => log.Add(message);
        Host.Open(args.Length > 0 ? args[0] : "battle");
        Console.Write(Changes());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Console.Write(Changes());
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Do(string line)
    {
        string[] w = line.Trim().Split(' ');
        switch (w[0])
        {
            case "wait":
                Host.Run(Number(w[1]));
                break;
            case "hold":
                Input.axes["Horizontal"] = Number(w[1]);
                Input.axes["Vertical"] = Number(w[2]);
                break;
            case "key":
                Input.down.Add(Enum.Parse<KeyCode>(w[1]));
                Host.Frame();
                break;
            case "type":
                var field = Host.Objects.Select(g => g.GetComponent<InputField>()).First(f => f != null);
                field.text = string.Join(" ", w.Skip(1));
                field.onEndEdit();
                Host.Frame();
                break;
            case "click":
                object arg = w.Length > 3 ? GameObject.Find(w[3])?.GetComponent<Image>() ?? (object)w[3] : null;
                GameObject.Find(w[1]).SendMessage(w[2], arg);
                Host.Frame();
                break;
            default:
                Console.WriteLine("commands: wait S | hold H V | key NAME | type TEXT | click OBJECT METHOD [ARG]");
                break;
        }
    }

    // The shown UI elements and name labels with their texts, against the last call; then the log,
    // a repeated line once with its count.
    public static string Changes()
    {
        var now = new Dictionary<GameObject, string>();
        foreach (var g in Host.Objects.Where(g => g.activeInHierarchy && (g.transform is RectTransform || g.GetComponent<TextMesh>() != null)))
            now[g] = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text ?? g.GetComponent<InputField>()?.text;
        var sb = new StringBuilder();
        foreach (var g in shown.Keys.Where(g => !now.ContainsKey(g)))
            sb.AppendLine("- " + g.name);
        foreach (var (g, text) in now)
        {
            if (!shown.ContainsKey(g))
                sb.AppendLine("+ " + g.name + (string.IsNullOrEmpty(text) ? "" : ": " + text));
            else if (shown[g] != text)
                sb.AppendLine("  " + g.name + ": " + text);
        }
        for (int i = 0, n; i < log.Count; i += n)
        {
            for (n = 1; i + n < log.Count && log[i + n] == log[i]; n++)
            {
            }
            sb.AppendLine("log: " + log[i] + (n > 1 ? " (x" + n + ")" : ""));
        }
        log.Clear();
        shown = now;
        return sb.ToString();
    }
}
