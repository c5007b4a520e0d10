using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game: runs frames and turns typed commands into the player's touches.
/// </summary>
public class Player
{
    public const float FrameTime = 0.1f;

    readonly GameObject root;
    readonly TextWriter output;

    public Player(GameObject root, TextWriter output)
    {
        this.root = root;
        this.output = output;
    }

    public static int Main(string[] args)
    {
        string data = "save";
        string timeUrl = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--time-url") timeUrl = args[i + 1];
        }
        Player player = new Player(Scene.Build(data, timeUrl), Console.Out);
        Engine.Step(FrameTime);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected && line.Trim() != string.Empty)
            {
                Console.WriteLine("> " + line);
            }
            player.Execute(line);
        }
        Application.Quit();
        return 0;
    }

    /// <summary>Runs one command line, then one frame.</summary>
    public void Execute(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string command = words[0];
        List<string> rest = words.Skip(1).ToList();
        switch (command)
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(rest[0]) / FrameTime);
                for (int i = 0; i < frames && !Engine.HasQuit; i++)
                {
                    Engine.Step(FrameTime);
                }
                break;
            case "show":
                Show(string.Join(" ", rest));
                break;
            case "call":
                Call(rest);
                break;
            case "click":
                GameObject target = Select(string.Join(" ", rest));
                if (target != null)
                {
                    target.GetComponent<Button>().onClick.Invoke();
                }
                break;
            case "set":
                Set(rest);
                break;
            case "focus":
                Engine.SendToAll("OnApplicationFocus", bool.Parse(rest[0]));
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                output.WriteLine("unknown command: " + command);
                break;
        }
        if (!Engine.HasQuit)
        {
            Engine.Step(FrameTime);
        }
    }

    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        string word = null;
        bool quoted = false;
        foreach (char c in line.Trim())
        {
            if (c == '"')
            {
                quoted = !quoted;
                word = word ?? string.Empty;
            }
            else if (c == ' ' && !quoted)
            {
                if (word != null) words.Add(word);
                word = null;
            }
            else
            {
                word = (word ?? string.Empty) + c;
            }
        }
        if (word != null) words.Add(word);
        return words;
    }

    GameObject Select(string path)
    {
        GameObject target = Scene.Child(root, path);
        if (target == null)
        {
            output.WriteLine("no object at " + path);
            return null;
        }
        EventSystem.current.currentSelectedGameObject = target;
        return target;
    }

    /// <summary>
    /// Selects the object named by the longest run of leading words (names may hold spaces), keeping at
    /// least one word after it; n is that run's length.
    /// </summary>
    GameObject SelectLeading(List<string> words, out int n)
    {
        for (n = Math.Max(1, words.Count - 1); 1 < n; n--)
        {
            if (Scene.Child(root, string.Join(" ", words.Take(n))) != null)
            {
                break;
            }
        }
        GameObject target = Select(string.Join(" ", words.Take(n)));
        return words.Count <= n ? null : target;
    }

    void Call(List<string> words)
    {
        GameObject target = SelectLeading(words, out int n);
        if (target == null)
        {
            return;
        }
        string name = words[n];
        string[] args = words.Skip(n + 1).ToArray();
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                continue;
            }
            object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray();
            try
            {
                method.Invoke(behaviour, values);
            }
            catch (TargetInvocationException e)
            {
                Engine.Errors.Add(e.InnerException);
                output.WriteLine("error: " + e.InnerException.Message);
            }
            return;
        }
        output.WriteLine("no method " + name + " on " + string.Join(" ", words.Take(n)));
    }

    void Set(List<string> words)
    {
        GameObject target = SelectLeading(words, out int n);
        if (target == null)
        {
            return;
        }
        string value = string.Join(" ", words.Skip(n));
        Component[] parts = target.GetComponents<Component>();
        if (parts.OfType<InputField>().FirstOrDefault() is InputField input) input.text = value;
        else if (parts.OfType<Toggle>().FirstOrDefault() is Toggle toggle) toggle.isOn = bool.Parse(value);
        else if (parts.OfType<Slider>().FirstOrDefault() is Slider slider) slider.value = float.Parse(value);
        else output.WriteLine("nothing to set at " + string.Join(" ", words.Take(n)));
    }

    void Show(string path)
    {
        GameObject start = Scene.Child(root, path);
        if (start == null)
        {
            output.WriteLine("no object at " + path);
            return;
        }
        if (start.activeInHierarchy)
        {
            ShowTree(start.transform, path.Trim('/'));
        }
        if (path.Trim() == string.Empty)
        {
            foreach (string label in GUI.labels)
            {
                output.WriteLine("GUI: " + label);
            }
        }
    }

    void ShowTree(Transform node, string path)
    {
        foreach (Component c in node.gameObject.GetComponents<Component>())
        {
            string value = null;
            if (c is Text text && text.enabled && text.text != string.Empty) value = text.text;
            else if (c is InputField input) value = "[" + input.text + "]";
            else if (c is Toggle toggle) value = toggle.isOn ? "[x]" : "[ ]";
            else if (c is Slider slider) value = "[" + slider.value + "]";
            if (value != null)
            {
                output.WriteLine(path + ": " + value.Replace("\n", " | "));
            }
        }
        List<string> names = Enumerable.Range(0, node.childCount).Select(i => node.GetChild(i).gameObject.name).ToList();
        Dictionary<string, int> counts = names.GroupBy(x => x).ToDictionary(g => g.Key, g => g.Count());
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string part = 1 < counts[names[i]] ? "#" + i : names[i];
            ShowTree(child, path == string.Empty ? part : path + "/" + part);
        }
    }
}
