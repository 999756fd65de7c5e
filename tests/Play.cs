// Drives the real scenes and data through the host's frame, press and click, as the example does.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly string scenes = Path.Combine(Host.root, "example", "scenes");
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "story-tests-prefs.json");

    /// <summary>A first start of the scene, with only the given save.</summary>
    public static void Begin(string scene, params (string key, int value)[] saved)
    {
        File.Delete(prefs);
        Host.Start(scenes, "loading", prefs);
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Restart(scene);
    }

    /// <summary>A new start of the program: the scripts' statics as they start, the save from its file.</summary>
    public static void Restart(string scene)
    {
        Ui.clue = new List<int>() { 1 };
        Ui.if_change = true;
        Host.Start(scenes, scene, prefs);
        Host.Run(1);
    }

    public static void Tap(int button = 0)
    {
        Host.Press(button);
        Host.Frame();
        Host.Release(button);
        Host.Frame();
        Host.Run(1);
    }

    public static void Click(string path)
    {
        Assert.Null(Host.Click(path));
        Host.Run(1);
    }

    public static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();
    public static string Text(string path) => Get<Text>(path).text;
    public static Transform Order => GameObject.Find("main/story/order").transform;
    /// <summary>The newest bubble's line in the main story.</summary>
    public static string Said => Order.GetChild(Order.childCount - 1).Find("di/say").GetComponent<Text>().text;
}
