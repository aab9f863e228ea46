// The host's input commands: arrow keys and Escape, clicks on buttons by name, and a text view of
// the active scene.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Runs one command line; returns false for quit.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "up": EngineHost.PressKey(KeyCode.UpArrow); break;
            case "down": EngineHost.PressKey(KeyCode.DownArrow); break;
            case "left": EngineHost.PressKey(KeyCode.LeftArrow); break;
            case "right": EngineHost.PressKey(KeyCode.RightArrow); break;
            case "esc": EngineHost.PressKey(KeyCode.Escape); break;
            case "click": Console.WriteLine(Click(words.Length > 1 ? words[1] : "") ? "clicked" : "no such button"); break;
            case "screen": Console.Write(Screen()); break;
            case "quit": return false;
            case "": break;
            default: Console.WriteLine("commands: up, down, left, right, esc, click NAME, screen, quit"); break;
        }
        return true;
    }

    /// <summary>
    /// Clicks the first active, interactable button whose name (or path ending) is the given one.
    /// </summary>
    public static bool Click(string name)
    {
        Button button = EngineHost.AllGameObjects
            .Where(go => Matches(go, name))
            .Select(go => go.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.interactable && b.enabled);
        if (button == null)
        {
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// Each active object's path with its texts, buttons, sprites, fill values and turned angle; roots with their world x.
    /// </summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        foreach (GameObject go in EngineHost.AllGameObjects.Where(go => go.activeInHierarchy))
        {
            var parts = new StringBuilder();
            Text label = go.GetComponent<Text>();
            if (label != null && label.enabled) parts.Append(" text=\"" + label.text + "\"");
            Button button = go.GetComponent<Button>();
            if (button != null) parts.Append(button.interactable ? " [button]" : " [button, off]");
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null) parts.Append(" sprite=" + image.sprite.name);
            if (image != null && image.enabled && image.fillAmount < 1) parts.Append(" fill=" + image.fillAmount.ToString("0.00"));
            float angle = go.transform.eulerAngles.z;
            if (parts.Length > 0 && Mathf.Abs(angle) > 0.5f) parts.Append(" angle=" + Mathf.RoundToInt(angle));
            string x = go.transform.position.x.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture);
            if (go.transform.parent == null && x != "0" && x != "-0") parts.Append(" x=" + x);
            if (parts.Length > 0 || go.transform.parent == null) text.AppendLine(Path(go.transform) + parts);
        }
        return text.ToString();
    }

    /// <summary>
    /// True when the object is active and its name, or the end of its path, is the given one.
    /// </summary>
    public static bool Matches(GameObject go, string name)
    {
        return go.activeInHierarchy && (go.name == name || Path(go.transform).EndsWith("/" + name));
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
