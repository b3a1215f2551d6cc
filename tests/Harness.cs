using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the start command does, on a PlayerPrefs file of the test's own.
static class Harness
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "pool-tests-" + Environment.ProcessId + ".txt");

    public static void Boot(Action savedBefore = null, bool keepPrefs = false)
    {
        if (!keepPrefs) File.Delete(Prefs);
        PlayerPrefs.Path = Prefs;
        savedBefore?.Invoke();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Engine.Start(0);
    }

    public static varholderscript Vars => GameObject.Find("varholder").GetComponent<varholderscript>();

    // Starts scene 0, then loads the game scene as the menu does, with the saved settings given.
    public static maincameracontrol Game(int gametype, int playtype = 2, int platform = 2, Action savedBefore = null)
    {
        Boot(() => { PlayerPrefs.SetInt("gametype", gametype); PlayerPrefs.SetInt("playtype", playtype); savedBefore?.Invoke(); });
        Engine.Run(1);
        Vars.platform = platform;
        SceneManager.LoadScene(2);
        Engine.Run(1);
        return GameObject.Find("Main Camera B").GetComponent<maincameracontrol>();
    }

    public static menucreencamscript Menu(Action savedBefore = null, bool keepPrefs = false)
    {
        Boot(savedBefore, keepPrefs);
        Engine.Run(1);
        SceneManager.LoadScene(1);
        Engine.Run(2);
        return GameObject.Find("Main Camera").GetComponent<menucreencamscript>();
    }

    public static bool RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            if (done()) return true;
            Engine.Step();
        }
        return done();
    }

    public static string Show() => Program.Show();
}
