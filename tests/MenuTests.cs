/*
 * Opens the menu scene through Harness.Menu and presses its buttons by sending mainbuttonclick
 * with a button number, then reads back the label texts, PlayerPrefs and varholderscript fields.
 * Two tests follow the settings past the menu: one reboots on the same PlayerPrefs file, and one
 * loads the game scene with loadnext.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The menu's options, table look, players and cues, and decor.
public class MenuTests
{
    static void Click(menucreencamscript m, int button) => m.SendMessage("mainbuttonclick", button);

    [Fact]
    public void OptionsCycleShowTheirEffectAndAreSavedForTheNextStart()
    {
        menucreencamscript m = Harness.Menu();
        // Button 22 switches bloom, 21 smoothing and 24 VR mode; their labels are texts 7, 6 and
        // 9.
        Click(m, 22);
        Click(m, 21);
        Click(m, 24);
        Assert.Equal(("Bloom : On", "Smoothing : 4x", "VR Mode : On"), (m.texts[7].text, m.texts[6].text, m.texts[9].text));
        Assert.True(m.GetComponent<BloomOptimized>().enabled);
        Assert.Equal(4, QualitySettings.antiAliasing);
        // VR mode turns on the texts[16] object, and the bloom choice is copied into varholder.
        Assert.True(m.texts[16].gameObject.activeSelf);
        Assert.Equal(1, Harness.Vars.bloomtype);

        // Rebooting on the kept prefs file must show the same labels.
        m = Harness.Menu(keepPrefs: true);
        Assert.Equal(("Bloom : On", "Smoothing : 4x", "VR Mode : On"), (m.texts[7].text, m.texts[6].text, m.texts[9].text));
    }

    [Fact]
    public void EachCycleWrapsWhereTheCodeSays()
    {
        menucreencamscript m = Harness.Menu();
        // game 1 -> 2 -> 3 -> 0, play 0 -> 1 -> 2 -> 3 -> 0, break 0 -> 1 -> 2 -> 0, smoothing 2 -> 3 -> 4 -> 1
        foreach (int b in new[] { 11, 11, 11, 12, 12, 12, 12, 13, 13, 13, 14, 14, 21, 21, 21, 31, 32, 36 }) Click(m, b);
        Assert.Equal(("Game : 9 Ball", "CPU vs CPU Demo", "Break : Random", "3 Foul Forfeit Rule : Off", "Smoothing : Off"),
            (m.texts[0].text, m.texts[2].text, m.texts[4].text, m.texts[5].text, m.texts[6].text));
        Assert.True(m.buttons[0].activeSelf);
        // Buttons 31, 32 and 36 switch the controller, invert and tilt options; invert is saved as
        // a float.
        Assert.Equal(("Use Controller : On", "Invert Input : On", "Tilt to Aim : Off"), (m.texts[10].text, m.texts[11].text, m.texts[12].text));
        Assert.Equal((1, 1f, 0), (PlayerPrefs.GetInt("usingmfi"), PlayerPrefs.GetFloat("usereverse"), PlayerPrefs.GetInt("usingtilt")));
    }

    [Fact]
    public void RankingMatchShowsTheNextOpponent()
    {
        menucreencamscript m = Harness.Menu(() => PlayerPrefs.SetInt("playtype", 2));
        // Button 12 moves the play type from 2 to 3, the ranking match, whose label names opponent
        // #10 as cpunames[cpuorder[9]] and shows that player's face.
        Click(m, 12);
        varholderscript v = Harness.Vars;
        Assert.Equal("Next Opponent :     #10  " + v.cpunames[v.cpuorder[9]], m.texts[15].text);
        Assert.True(m.faceimage.gameObject.activeSelf);
        Assert.Equal(m.playerfaces[v.cpuorder[9]], m.faceimage.sprite);
    }

    [Fact]
    public void TableLookIsSwappedAndSavedForTheGame()
    {
        menucreencamscript m = Harness.Menu();
        Click(m, 61);
        Click(m, 62);
        Click(m, 63);
        // After these clicks the cushion, slate and wood all use material 2 and the metal uses
        // material 9.
        Assert.Equal(m.rendcushionmaterials[2], m.rendcushions[5].materials[0]);
        Assert.Equal(m.rendslatematerials[2], m.rendslate[0].materials[0]);
        Assert.Equal(m.topwoodmaterials[2], m.topwood[1].materials[0]);
        Assert.Equal(m.topmetalmaterials[9], m.topmetal[0].materials[0]);
        Assert.Equal((2, 2, 9), (PlayerPrefs.GetInt("cushiontex"), PlayerPrefs.GetInt("woodtex"), PlayerPrefs.GetInt("metaltex")));
        Click(m, 63);
        // Button 63 wraps metal from 9 to 0, and button 64 picks a cushion in the range 0 to 9.
        Assert.Equal(0, m.metaltex);
        Click(m, 64);
        Assert.InRange(m.cushiontex, 0, 9);
        Assert.Equal(m.rendcushionmaterials[m.cushiontex], m.rendcushions[0].materials[0]);

        Harness.Vars.cushiontex = 7;
        Harness.Vars.woodtex = 3;
        // Values set in varholder are what the game scene uses: cushion 7 also selects ambient
        // colour 7.
        m.SendMessage("loadnext");
        Engine.Run(10);
        var game = GameObject.Find("Main Camera B").GetComponent<maincameracontrol>();
        Assert.Equal(game.rendcushionmaterials[7], game.rendcushions[0].materials[0]);
        Assert.Equal(game.topwoodmaterials[3], game.topwood[0].materials[0]);
        Assert.Equal(game.ambientcolors[7], RenderSettings.ambientEquatorColor);
    }

    [Fact]
    public void NamesLongerThanOneLetterAreKept()
    {
        menucreencamscript m = Harness.Menu();
        m.ifield[0].text = "Ann";
        m.SendMessage("p1namechanged", 0);
        m.ifield[1].text = "B";
        // Both fields report through p1namechanged with the field index; the one-letter name is
        // refused, so player two keeps its default name.
        m.SendMessage("p1namechanged", 1);
        Assert.Equal(("Ann", "Player Two"), (Harness.Vars.p1name, Harness.Vars.p2name));
        Assert.Equal("Ann", PlayerPrefs.GetString("p1name"));
    }

    [Fact]
    public void CuesCycleWithinTheUnlockedOnes()
    {
        menucreencamscript m = Harness.Menu(() => PlayerPrefs.SetInt("p1nextplayer", 9));
        // With p1nextplayer at 9, the first five cues are open, and button 53 steps through 1 to 4
        // before wrapping to 0.
        Assert.Equal(5, m.p1maxcue);
        int[] seen = Enumerable.Range(0, 5).Select(_ => { Click(m, 53); return m.p1currentcue; }).ToArray();
        Assert.Equal(new[] { 1, 2, 3, 4, 0 }, seen);
        Click(m, 53); Click(m, 53); Click(m, 53); Click(m, 53);
        varholderscript v = Harness.Vars;
        // After four more clicks the selection is 4, which maps to cue entry 4 + cpuorder[9]; that
        // entry is what the label, the shaft material and both saved keys use.
        int cue = 4 + v.cpuorder[9];
        Assert.Equal("P1 Cue : " + m.cuenames[cue], m.texts[13].text);
        Assert.Equal(m.poolshaftmaterials[cue], m.poolshafts[0].materials[0]);
        Assert.Equal((cue, cue), (PlayerPrefs.GetInt("p1cue"), PlayerPrefs.GetInt("p1cuemiddle")));
    }

    [Fact]
    public void SlidersSaveSensitivityAndDeadzone()
    {
        menucreencamscript m = Harness.Menu();
        m.sliders[1].value = 1.5f;
        m.SendMessage("usersensitivitychanged");
        m.sliders[0].value = 0.35f;
        m.SendMessage("userdeadzonechanged");
        // Slider 1 is sensitivity and slider 0 is dead zone; both are saved, and sensitivity is
        // also copied into varholder.
        Assert.Equal((1.5f, 0.35f), (PlayerPrefs.GetFloat("usersensitivity"), PlayerPrefs.GetFloat("userdeadzone")));
        Assert.Equal(1.5f, Harness.Vars.usersensitivity);
    }

    [Fact]
    public void DecorMoves()
    {
        menucreencamscript m = Harness.Menu();
        Transform logo = m.cueistlogo.transform, table = GameObject.Find("Pool Table").transform, cue = GameObject.Find("Menu Cue").transform;
        float logoZ = logo.localPosition.z;
        Engine.Run(60);
        // Within 60 frames the logo has moved more than 150 forward and turned, and the table has
        // rotated away from 0.
        Assert.True(logo.localPosition.z > logoZ + 150);
        Assert.NotEqual(0, logo.localRotation.eulerAngles.y);
        Assert.True(table.eulerAngles.y > 1 && table.eulerAngles.y < 359);
        Assert.Equal(-1.4f, cue.localPosition.z, 0);
        Assert.Equal(300, GameObject.Find("Menu Ball").GetComponent<balltimedmove>().ballcountdown);
        float z1 = cue.localPosition.z;
        Engine.Run(20);
        // The cue keeps moving after it reaches -1.4.
        Assert.NotEqual(z1, cue.localPosition.z);
    }
}
