using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side of the engine: click, type, wait and look at the screen.
/// </summary>
public static class Host
{
    private static readonly List<string> logged = new List<string>();
    private static bool listening;

    public static bool Quit { get; private set; }

    /// <summary>Exceptions logged since the start.</summary>
    public static List<string> Exceptions { get; } = new List<string>();

    /// <summary>Starts from nothing, loads MainMenu and returns the first screen.</summary>
    public static string Start()
    {
        if (!listening)
        {
            listening = true;
            Scenes.Register();
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                logged.Add(type == LogType.Exception ? "exception: " + condition + "\n" + stackTrace : condition);
                if (type == LogType.Exception)
                    Exceptions.Add(condition + "\n" + stackTrace);
            };
            Application.quitting += () => Quit = true;
        }
        PlayerLoop.Reset();
        logged.Clear();
        Exceptions.Clear();
        Quit = false;
        SceneManager.LoadScene("MainMenu");
        PlayerLoop.RunFrame(0);
        return Output(null);
    }

    /// <summary>Runs one command line: click NAME, type NAME TEXT, wait SECONDS, screen or quit.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string error = null;
        switch (words[0])
        {
            case "click":
                error = Click(rest);
                break;
            case "type":
                error = Type(rest);
                break;
            case "wait":
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    Wait(seconds);
                else
                    error = "wait needs a number of seconds";
                break;
            case "screen":
                break;
            case "quit":
                Quit = true;
                break;
            default:
                error = "unknown command: " + words[0];
                break;
        }
        return Output(error);
    }

    /// <summary>Frames of 0.1 seconds.</summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.1f); i++)
            PlayerLoop.RunFrame(0.1f);
    }

    /// <summary>Every active object that shows something, as its path and what it shows.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (GameObject root in PlayerLoop.Roots.ToList())
            Describe(root, screen);
        return screen.ToString();
    }

    /// <summary>An active, interactable button whose path ends with name; "#N" picks the Nth of several.</summary>
    private static string Click(string name)
    {
        int number = 0;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out number))
            name = name.Substring(0, hash).Trim();
        List<Button> buttons = Find<Button>(name).Where(button => button.interactable).ToList();
        if (buttons.Count == 0)
            return "no button " + name;
        if (number == 0 && buttons.Count > 1)
            return "several buttons match " + name + ": " + string.Join(", ", buttons.Select(button => Path(button.gameObject)));
        if (number > buttons.Count)
            return "only " + buttons.Count + " buttons match " + name;
        Button chosen = buttons[Math.Max(number, 1) - 1];
        Act(() => chosen.onClick.Invoke());
        return null;
    }

    private static string Type(string rest)
    {
        string[] words = rest.Split(' ', 2);
        TMP_InputField field = Find<TMP_InputField>(words[0]).FirstOrDefault();
        if (field == null)
            return "no input " + words[0];
        Act(() => field.text = words.Length > 1 ? words[1] : "");
        return null;
    }

    /// <summary>An exception is logged as the engine logs one, then a frame runs.</summary>
    private static void Act(Action action)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            Debug.LogException(exception);
        }
        PlayerLoop.RunFrame(0);
    }

    private static IEnumerable<T> Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>()
            .Where(component => Path(component.gameObject) == name || Path(component.gameObject).EndsWith("/" + name));
    }

    private static string Output(string error)
    {
        var output = new StringBuilder(Screen());
        foreach (string line in logged)
            output.AppendLine("log: " + line);
        logged.Clear();
        if (error != null)
            output.AppendLine("! " + error);
        return output.ToString();
    }

    private static void Describe(GameObject gameObject, StringBuilder screen)
    {
        if (!gameObject.activeSelf)
            return;
        var shown = new List<string>();
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            if (component is TMP_Text text && text.text != "")
                shown.Add("\"" + text.text + "\"");
            else if (component is TMP_InputField input)
                shown.Add("[input: " + input.text + "]");
            else if (component is Image image && image.sprite != null)
                shown.Add("<" + image.sprite.name + ">" + (image.fillAmount < 1 ? " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " full" : ""));
            else if (component is Button button)
                shown.Add(button.interactable ? "[button]" : "[button, off]");
            else if (component is CanvasGroup group)
                shown.Add("alpha " + group.alpha.ToString("0.00", CultureInfo.InvariantCulture));
        }
        if (shown.Count > 0)
            screen.AppendLine(Path(gameObject) + ": " + string.Join(" ", shown));
        foreach (Transform child in gameObject.transform)
            Describe(child.gameObject, screen);
    }

    private static string Path(GameObject gameObject)
    {
        Transform parent = gameObject.transform.parent;
        return parent == null ? gameObject.name : Path(parent.gameObject) + "/" + gameObject.name;
    }
}
