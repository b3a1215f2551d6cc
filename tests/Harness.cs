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
        Engine.Run(2);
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
}

static class Table
{
    // Runs the frame until the turn reaches the given stage.
    public static void ToStage(this maincameracontrol c, int stage, int frames = 600) =>
        Assert.True(Harness.RunUntil(() => c.gamestage == stage, frames), $"stage {c.gamestage}, not {stage}");

    public static void Put(this maincameracontrol c, int ball, float x, float z)
    {
        Rigidbody b = c.allballs[ball];
        b.transform.position = new Vector3(x, 1, z);
        b.velocity = Vector3.zero;
        b.angularVelocity = Vector3.zero;
    }

    // Moves every ball but the given ones out of the way, in a row along the top cushion.
    public static void Clear(this maincameracontrol c, params int[] keep)
    {
        for (int i = 1, slot = 0; i < c.totalnumberofballs; i++)
            if (System.Array.IndexOf(keep, i) < 0) c.Put(i, 1.5f + slot % 12 * 0.6f, 3.6f - slot++ / 12 * 0.6f);
    }
}

// Vectors within a distance of each other count as equal.
class Near : System.Collections.Generic.IEqualityComparer<Vector3>
{
    readonly float within;
    public Near(float within) { this.within = within; }
    public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) <= within;
    public int GetHashCode(Vector3 v) => 0;
}
