/*
 * The start: does what the engine's player does for this game. It adds the scenes that the
 * editor would hold (Scenes.cs), loads the first one and runs the frame loop on commands typed one
 * a line: wait, press, hold, move, mouse, aim, click, show and quit. End of input quits too.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 0.02f;

    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Execute(line);
        }
    }

    /// <summary>Adds the scenes and loads the first one, as the player does at launch.</summary>
    public static void Start()
    {
        Scenes.Add();
        SceneManager.LoadScene(0);
        Engine.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Application.quitRequested; i--)
            Engine.Step(FrameTime);
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string rest = string.Join(" ", words, 1, words.Length - 1);
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "press":
                case "hold":
                    KeyCode key = Key(words[1]);
                    Input.SetKey(key, true);
                    Wait(words[0] == "hold" ? Number(words[2]) : FrameTime);
                    Input.SetKey(key, false);
                    break;
                case "move":
                    Input.SetAxis("Horizontal", Number(words[1]));
                    Input.SetAxis("Vertical", Number(words[2]));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    break;
                case "aim":
                    Aim(rest);
                    break;
                case "click":
                    Click(rest);
                    break;
                case "show":
                    Show(Console.Out);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0] + " (wait, press, hold, move, mouse, aim, click, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("cannot do '" + line.Trim() + "': " + e.Message);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static KeyCode Key(string word) => Enum.Parse<KeyCode>(char.IsDigit(word[0]) ? "Alpha" + word : word, true);

    static void Aim(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null || Camera.main == null)
            Console.WriteLine(target == null ? "nothing active is named " + name : "no camera to aim with");
        else
            Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
    }

    /// <summary>Clicks the active, interactable button of that name, then runs one frame.</summary>
    public static void Click(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null || !button.enabled || !button.interactable)
            Console.WriteLine("no button to click: " + name);
        else
            button.onClick.Invoke();
        Engine.Step(FrameTime);
    }

    /// <summary>Prints the active objects with their positions and what their UI and sprites show.</summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine($"-- {SceneManager.GetActiveScene().name}, {Time.time:F2} s --");
        foreach (GameObject root in Engine.Roots())
            Show(output, root, "");
    }

    static void Show(TextWriter output, GameObject go, string indent)
    {
        if (!go.activeSelf)
            return;
        Vector3 p = go.transform.position;
        string line = indent + go.name + (go.GetComponentInParent<Canvas>() == null ? $" ({p.x:F1}, {p.y:F1})" : "");
        Text text = go.GetComponent<Text>();
        if (text != null && text.enabled)
            line += $" text \"{text.text.Replace("\n", " | ")}\"" + (text.color.ToString() == "white" ? "" : " " + text.color);
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled)
            line += $" image {image.sprite?.name ?? "none"} {image.color}";
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
            line += $" slider {slider.value:0.#}/{slider.maxValue:0.#}";
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
            line += " (locked)";
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
            line += $" sprite {sprite.sprite?.name ?? "none"} {sprite.color}";
        if (go.transform.localScale.x != 1f)
            line += $" scale {go.transform.localScale.x:0.##}";
        output.WriteLine(line);
        foreach (Transform child in go.transform)
            Show(output, child.gameObject, indent + "  ");
    }
}
