// The start's command language: wait S, press KEY, hold KEY S, mouse DX DY S, click LABEL,
// hover LABEL, slide NAME V, show. Frames are 1/60 s.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public static void Run(string line)
    {
        // Splitting drops repeated spaces, so "wait   2" still works, and a blank or all-space
        // line yields no words and does nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // rest keeps everything after the command word with its inner spaces, so click and hover
        // can take labels such as "Play Game"; the other commands read single words from w.
        string rest = line.Trim().Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "wait": Frames(Num(w[1])); break;
            // Frames(0) still runs one step, so press holds the key down for exactly one frame
            // before releasing it.
            case "press": Engine.SetKey(Key(w[1]), true); Frames(0); Engine.SetKey(Key(w[1]), false); break;
            case "hold": Engine.SetKey(Key(w[1]), true); Frames(Num(w[2])); Engine.SetKey(Key(w[1]), false); break;
            // The delta stays set for every step of the given seconds and is then cleared to zero.
            case "mouse": Engine.MouseDelta = new Vector2(Num(w[1]), Num(w[2])); Frames(Num(w[3])); Engine.MouseDelta = default; break;
            case "click": Click(rest); break;
            case "hover": Hover(rest); break;
            case "slide": Slide(w[1], Num(w[2])); break;
            case "show": Show(); break;
            default: Engine.Log("unknown command: " + w[0]); break;
        }
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static KeyCode Key(string s) => (KeyCode)Enum.Parse(typeof(KeyCode), s, true);

    /// <summary>Runs the frames of that many seconds, at least one.</summary>
    public static void Frames(float seconds)
    {
        // Seconds are rounded to whole 1/60 s steps: 0.5 gives 30 steps, 0.01 rounds to 1, and 0
        // still gives 1. The loop stops early once quitting is requested.
        int n = Math.Max(1, (int)Math.Round(seconds * 60));
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
    }

    /// <summary>
    /// Runs of spaces and line breaks collapse to single spaces, so a two-line label "Play\nGame"
    /// compares equal to "Play Game".
    /// </summary>
    static string Clean(string s) => string.Join(" ", s.Split(new[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));

    /// <summary>The active button whose label (a Text under it) reads label.</summary>
    public static Button Find(string label, bool interactableOnly)
    {
        foreach (GameObject g in Engine.Objects)
        {
            Button b = g.GetComponent<Button>();
            if (b == null || !g.activeInHierarchy || (interactableOnly && !b.interactable)) continue;
            // Only direct children are searched for the Text, and the first matching button in
            // Engine.Objects order wins.
            foreach (Transform t in g.transform)
            {
                Text text = t.GetComponent<Text>();
                if (text != null && Clean(text.text) == label) return b;
            }
        }
        return null;
    }

    public static void Click(string label)
    {
        Button b = Find(label, true);
        if (b == null) { Engine.Log("no button " + label); return; }
        b.onClick.Invoke();
        Frames(0);
    }

    public static void Hover(string label)
    {
        Button b = Find(label, false);
        if (b == null) { Engine.Log("no button " + label); return; }
        // The hover method name comes from the button's UiCall. A button with no hover name set
        // calls nothing but still gets its frame.
        b.GetComponent<UiCall>().Call(b.GetComponent<UiCall>().hover);
        Frames(0);
    }

    /// <summary>Sets the value of the active Slider on the object named name.</summary>
    public static void Slide(string name, float value)
    {
        foreach (GameObject g in Engine.Objects)
        {
            Slider s = g.GetComponent<Slider>();
            if (s == null || !g.activeInHierarchy || g.name != name) continue;
            s.value = value;
            Frames(0);
            return;
        }
        Engine.Log("no slider " + name);
    }

    public static void Show()
    {
        Engine.Log("screen of " + Engine.SceneName);
        foreach (GameObject g in Engine.Objects)
        {
            if (!g.activeInHierarchy) continue;
            Text t = g.GetComponent<Text>();
            TextMesh mesh = g.GetComponent<TextMesh>();
            // An enabled Text wins over a TextMesh. Objects with neither, or with only blank text,
            // are skipped by the next check.
            string s = Clean(t != null && t.enabled ? t.text : mesh != null ? mesh.text : "");
            if (s == "") continue;
            // A text whose parent holds a Button is listed as that button's label, together with
            // its interactable state.
            Button b = g.transform.parent?.GetComponent<Button>();
            Engine.Log((b == null ? "  text: " : b.interactable ? "  button: " : "  button (disabled): ") + s);
        }
        foreach (string label in Engine.Labels) Engine.Log("  label: " + Clean(label));
    }
}
