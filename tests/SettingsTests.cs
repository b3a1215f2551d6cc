/*
 * These tests check how saved settings are loaded, checked, written back and kept across scene
 * loads. Each test boots the harness, sometimes seeding PlayerPrefs first, runs the engine for a
 * number of frames and then compares the values on Harness.Vars with what PlayerPrefs now holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The saved settings.
public class SettingsTests
{
    [Fact]
    public void EmptyFileGivesDefaultsAndWritesThemBack()
    {
        Harness.Boot();
        Engine.Run(1);
        varholderscript v = Harness.Vars;
        // With no saved keys, each value on Vars takes the default in this tuple.
        Assert.Equal((0.2f, 0.8f, 1, 10, 4, "Player One"), (v.userdeadzone, v.usersensitivity, v.gametype, v.p1nextplayer, v.p1maxcue, v.p1name));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("userdeadzone"));
        // smoothtype and p2name are not read from Vars, so these checks show that defaults are
        // written back for keys the test never reads.
        Assert.Equal(2, PlayerPrefs.GetInt("smoothtype"));
        Assert.Equal("Player Two", PlayerPrefs.GetString("p2name"));
    }

    [Fact]
    public void ValuesFailingTheirCheckAreReplaced()
    {
        Harness.Boot(() =>
        {
            PlayerPrefs.SetFloat("userdeadzone", 0);
            PlayerPrefs.SetFloat("usersensitivity", 3);
            PlayerPrefs.SetString("p1name", "A");
            PlayerPrefs.SetString("p2name", "Zoe");
            PlayerPrefs.SetInt("gametype", 0);
            PlayerPrefs.SetInt("p1nextplayer", 3);
        });
        Engine.Run(1);
        varholderscript v = Harness.Vars;
        // The out-of-range deadzone, sensitivity and one-letter name fall back to defaults, while
        // "Zoe" and gametype 0 are kept as saved.
        Assert.Equal((0.2f, 0.8f, "Player One", "Zoe", 0), (v.userdeadzone, v.usersensitivity, v.p1name, v.p2name, v.gametype));
        // Saving p1nextplayer as 3 is expected to leave p1maxcue at 11 rather than the default of
        // 4.
        Assert.Equal(11, v.p1maxcue);
        Assert.Equal("Player One", PlayerPrefs.GetString("p1name"));
    }

    [Fact]
    public void TiltSavedOffStaysOffAtTheNextStart()
    {
        menucreencamscript m = Harness.Menu(() => PlayerPrefs.SetInt("usingtilt", 0));
        Assert.Equal("Tilt to Aim : Off", m.texts[12].text);
        Assert.Equal((0, 0), (Harness.Vars.usingtilt, PlayerPrefs.GetInt("usingtilt")));
    }

    [Fact]
    public void OpponentOrderIsShuffledOnceSavedAndKept()
    {
        Harness.Boot();
        Engine.Run(1);
        int[] first = (int[])Harness.Vars.cpuorder.Clone();
        // Sorting the order must give exactly 0 through 9, so it is a permutation with no repeats.
        Assert.Equal(Enumerable.Range(0, 10), first.OrderBy(i => i));
        Assert.Equal(first, Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetInt("order" + i)));
        Harness.Boot(keepPrefs: true);
        // A different random seed before the second start shows the saved order is read back, not
        // shuffled again.
        UnityEngine.Random.InitState(99);
        Engine.Run(1);
        Assert.Equal(first, Harness.Vars.cpuorder);
    }

    [Fact]
    public void SettingsOutliveTheSceneLoads()
    {
        Harness.Boot();
        Engine.Run(400);
        Assert.Equal(1, Engine.sceneIndex);
        // After 400 frames and a scene change, exactly one varholderscript exists.
        Assert.Single(Object.FindObjectsOfType<varholderscript>());
    }
}
