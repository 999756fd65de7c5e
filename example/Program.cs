// The host's part, which Unity plays in the real game: it starts a scene (loading, or the one
// named on the command line), reads one command a line, runs one second of game time after each
// and prints what changed on the screen.
//   tap           a left click on the screen
//   right         a right click on the screen
//   click PATH    clicks the button at PATH
//   wait SECONDS  runs frames for that much game time
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Console.OutputEncoding = System.Text.Encoding.UTF8;
Host.Start(Path.Combine(Host.root, "example", "scenes"), args.Length > 0 ? args[0] : "loading", Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
Dictionary<string, string> shown = new Dictionary<string, string>();
string line = "wait 0", scene = null;
do
{
    string[] words = line.Trim().Split(' ', 2);
    string error = null;
    switch (words[0])
    {
        case "tap":
        case "right":
            int button = words[0] == "tap" ? 0 : 1;
            Host.Press(button);
            Host.Frame();
            Host.Release(button);
            Host.Frame();
            break;
        case "click":
            error = Host.Click(words.Length > 1 ? words[1] : "");
            break;
        case "wait":
            if (words.Length < 2 || !double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                error = "wait takes a number of seconds";
            else
                Host.Run(seconds);
            break;
        case "":
            continue;
        default:
            error = "unknown command: " + words[0];
            break;
    }
    if (error != null)
    {
        Console.WriteLine(error);
        continue;
    }
    Host.Run(1);
    if (scene != Host.scene) Console.WriteLine("[scene " + (scene = Host.scene) + "]");
    Dictionary<string, string> now = new Dictionary<string, string>();
    foreach (Transform root in Host.Roots)
        Look(root, root.name, now);
    foreach (KeyValuePair<string, string> kv in now.Where(kv => !shown.TryGetValue(kv.Key, out string old) || old != kv.Value))
        Console.WriteLine(kv.Key + ": " + kv.Value);
    foreach (string gone in shown.Keys.Where(k => !now.ContainsKey(k)))
        Console.WriteLine(gone + ": gone");
    shown = now;
} while ((line = Console.ReadLine()) != null);

// The state of each active object that shows something, by its path; the second and later
// children of one name get "#2", "#3" ...
static void Look(Transform t, string path, Dictionary<string, string> screen)
{
    if (!t.gameObject.activeInHierarchy) return;
    List<string> parts = new List<string>();
    Text text = t.GetComponent<Text>();
    if (text != null) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
    Image image = t.GetComponent<Image>();
    if (image != null) parts.Add("image " + (image.sprite?.name ?? "-") + " " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
    Button button = t.GetComponent<Button>();
    if (button != null) parts.Add(button.interactable ? "button" : "button (not interactable)");
    SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
    if (sprite != null) parts.Add("sprite " + (sprite.sprite?.name ?? "-"));
    AudioSource audio = t.GetComponent<AudioSource>();
    if (audio != null) parts.Add("music " + (audio.clip?.name ?? "-"));
    if (parts.Count > 0) screen[path] = string.Join(", ", parts);
    Dictionary<string, int> seen = new Dictionary<string, int>();
    foreach (Transform child in t)
    {
        seen[child.name] = seen.GetValueOrDefault(child.name) + 1;
        Look(child, path + "/" + child.name + (seen[child.name] > 1 ? "#" + seen[child.name] : ""), screen);
    }
}
