// Each test starts the game afresh through the host, on a save of its own, and plays it with the
// host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly string save = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid() + ".prefs");

    protected Play()
    {
        UnityEngine.Random.InitState(7);
        AchievementAndGlobalVar.sound = true;
        AchievementAndGlobalVar.music = true;
        AchievementAndGlobalVar.text = "";
        Host.Out = output;
        Host.Start(save);
    }

    public void Dispose() { File.Delete(save); }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
    }

    protected void Login(string name = "Ann", int avatar = 1)
    {
        Do("tap Avatar" + avatar, "type NameField " + name, "tap Done");
    }

    protected static GameObject Obj(string name) { return GameObject.Find(name); }
    protected static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static GameObject[] Cars() { return GameObject.FindGameObjectsWithTag("normalCar"); }

    // Lets the game run until the condition holds, at most the given seconds of game time.
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            if (condition()) return true;
            Engine.Step();
        }
        return condition();
    }
}
