/*
 * Drives the game's controller through Harness. Each test builds a game, jumps it to a stage with
 * ToStage and lays out balls with Put. It then runs the computer's shot choice or the shot-result
 * check, and asserts on aim, targets, power, ranking and saved prefs.
 */
using UnityEngine;
using Xunit;

// The computer player and the ranking match.
public class CpuTests
{
    [Fact]
    public void ComputerPlacesALegalCueBallThenAimsAndShoots()
    {
        maincameracontrol c = Harness.Game(3, 0);
        c.ToStage(12);
        Vector3 p = c.allballs[0].position;
        // The cue ball must be in the D: no further than breaklinedist along x, with 0.001 of
        // slack, and within breakcircledist of the point (breaklinedist, 0) in the x-z plane.
        Assert.True(p.x <= c.breaklinedist + 0.001f && new Vector2(p.x - c.breaklinedist, p.z).magnitude <= c.breakcircledist);
        for (int i = 1; i < 22; i++) Assert.True(Vector3.Distance(p, c.allballs[i].position) >= c.safedisttodrop);
        c.ToStage(14);
        Engine.Run(100);
        Assert.Equal(1, c.cpucuemodelholder.GetComponent<newcuemodelmover>().readytoshoot);
        Vector3 aim = (c.cpushottarget.transform.position - c.allballs[0].position).normalized;
        // A dot product above 0.99 keeps the cue's heading within about 8 degrees of the line from
        // cue ball to ghost target; the 0.98 below allows about 11.
        Assert.True(Vector3.Dot(c.cpuballfollowerswivel.transform.forward, aim) > 0.99f);
        c.ToStage(8, 200);
        Assert.True(Vector3.Dot(c.allballs[0].velocity.normalized, aim) > 0.98f);
        Assert.True(Harness.RunUntil(() => c.gamestage == 4 || c.gamestage == 1, 1500));
    }

    // The computer's turn in 9-ball with the cue ball at (-5, -3) and ball 1, the ball on, at
    // (5, -3); the other balls in a row by the top cushion.
    static maincameracontrol Choosing()
    {
        maincameracontrol c = Harness.Game(0, 0);
        c.ToStage(12);
        c.Clear(1);
        c.Put(0, -5, -3);
        c.Put(1, 5, -3);
        c.shotisbreak = 0;
        return c;
    }

    [Fact]
    public void ComputerChoosesAnOpenPot()
    {
        maincameracontrol c = Choosing();
        c.Put(1, 6, 2.5f);
        c.cpuchooseshot();
        Assert.Equal(1, c.shotsattempted);
        // Ball 1 now sits at (6, 2.5), so the line from it to the expected aim point (9.6, 4.6)
        // runs along (3.6, 2.1). The aim point is allowed 0.25 of error on each axis.
        Assert.Equal(new Vector3(9.6f, 1, 4.6f), c.aimsphere.transform.position, new Near(0.25f));
        Vector3 ghost = c.cpushottarget.transform.position, ball = c.allballs[1].position;
        // Both values are rounded to one decimal place before comparing. The next assertion puts
        // the ghost on the side of the ball away from the aim point.
        Assert.Equal(0.45f, Vector3.Distance(ghost, ball), 1);
        Assert.True(Vector3.Dot((ball - ghost).normalized, (c.aimsphere.transform.position - ball).normalized) > 0.99f);
    }

    [Fact]
    public void WithoutAPotItHitsTheNearestClearBallElseBanks()
    {
        maincameracontrol c = Choosing();
        c.Put(2, 6, -3.35f);
        c.Put(3, 5.5f, -2.15f);
        c.Put(4, 6.2f, -2.7f);
        c.cpuchooseshot();
        // This is 1 in the open-pot test and 0 here, with balls 2 to 4 packed round ball 1.
        Assert.Equal(0, c.shotsattempted);
        Assert.True(Vector3.Distance(c.cpushottarget.transform.position, c.allballs[1].position) < 0.3f);

        // Ball 5 lies on the straight line from the cue ball (-5, -3) to ball 1 (5, -3). As both
        // are at z = -3, a bank off the cushion at z = -maxzdistfordouble meets it midway, near x
        // = 0.
        c.Put(5, 0, -3);
        c.cpuchooseshot();
        Assert.Equal(-c.maxzdistfordouble, c.cpushottarget.transform.position.z, 2);
        Assert.InRange(c.cpushottarget.transform.position.x, -1, 1);

        // A later ball with a clear line is hit directly, at the default power, not the bank's.
        c.legalballstohit[9] = 9;
        c.Put(9, 1, 2.3f);
        c.cpuchooseshot();
        Assert.True(Vector3.Distance(c.cpushottarget.transform.position, c.allballs[9].position) < 0.3f);
        Assert.Equal(9, c.powerdistancemulti);
    }

    [Fact]
    public void SnookerComputerNarrowsTheColoursToItsChoice()
    {
        maincameracontrol c = Harness.Game(3, 0);
        c.ToStage(12);
        c.Clear(20);
        c.Put(0, -5, -3);
        c.Put(20, 6, 2.5f);
        c.shotisbreak = 0;
        c.nextshotisred = 0;
        c.cpuchooseshot();
        Assert.InRange(c.chosencolour, 16, 21);
        for (int i = 1; i < 22; i++) Assert.Equal(i == c.chosencolour ? i : 0, c.legalballstohit[i]);
        Assert.Equal(c.ballimages[c.chosencolour - 15], (c.currentplayer == 0 ? c.p1ballimage : c.p2ballimage)[0].overrideSprite);
    }

    // A ranking match (play type 3) at the given place, with player 1 about to win a snooker frame.
    static maincameracontrol Ranking(int place)
    {
        maincameracontrol c = Harness.Game(3, 3, 2, () => PlayerPrefs.SetInt("p1nextplayer", place));
        c.ToStage(3);
        if (c.currentplayer == 1)
        {
            c.changecurrentplayer = 1;
            c.SendMessage("resetallballs");
        }
        varholderscript v = Harness.Vars;
        Assert.Equal(v.cpunames[v.cpuorder[place - 1]], c.p2nametext[0].text);
        // The opponent and its cue both come from cpuorder at index place - 1.
        Assert.Equal(4 + v.cpuorder[place - 1], c.poolcuetypes[1]);
        for (int i = 1; i < 21; i++) c.ballspotted[i] = 2;
        c.SetupLegalBalls();
        c.cushionshit = 1;
        c.firstballhit = 21;
        c.ballspotted[21] = 1;
        c.checkshotresult();
        return c;
    }

    [Fact]
    public void WinningARankingMatchMovesThePlayerUpAndUnlocksACue()
    {
        maincameracontrol c = Ranking(5);
        varholderscript v = Harness.Vars;
        Assert.Equal(("Ranking Match Won!", 22), (c.foultext[0].text, c.gamestage));
        // From place 5 the stored place drops to 4, both in the vars and in PlayerPrefs, and the
        // highest cue becomes 10. The message below still reads #5.
        Assert.Equal((4, 4, 10), (v.p1nextplayer, PlayerPrefs.GetInt("p1nextplayer"), v.p1maxcue));
        Engine.Run(150);
        Assert.Equal("You are now ranked #5", c.foultext[0].text);
        Engine.Run(150);
        // With place 5 this is the cue at 4 + cpuorder[4], the same cue the beaten opponent was
        // given.
        Assert.Equal(v.cuenames[4 + v.cpuorder[4]] + " Cue Unlocked!", c.foultext[0].text);
        Engine.Run(182);
        Assert.Equal(1, Engine.sceneIndex);
    }

    [Fact]
    public void WinningAtNumberOneCrownsTheChampion()
    {
        maincameracontrol c = Ranking(1);
        Assert.Equal((1, 1, 1), (c.ischamp, Harness.Vars.ischamp, PlayerPrefs.GetInt("ischamp")));
        Assert.Equal(1, Harness.Vars.p1nextplayer);
        Engine.Run(150);
        Assert.Equal("You are now ranked #1", c.foultext[0].text);
    }

    [Fact]
    public void AComputerBreakInASnookerRankingMatchIsRecorded()
    {
        maincameracontrol c = Harness.Game(3, 3, 2, () => PlayerPrefs.SetInt("p1nextplayer", 10));
        c.ToStage(3);
        // Index 9 is place 10 less one. It is cleared so that the one-ball break from potting ball
        // 1 shows as the best.
        Harness.Vars.cpubestbreaks[9] = 0;
        c.currentplayer = 1;
        c.iscpushot = 1;
        c.cushionshit = 1;
        c.firstballhit = 1;
        c.ballspotted[1] = 1;
        c.checkshotresult();
        Assert.Equal(1, Harness.Vars.cpubestbreaks[9]);
        Assert.Equal("Local Rank : #10\nHighest Break :1", c.p2infotext[0].text);
    }
}
