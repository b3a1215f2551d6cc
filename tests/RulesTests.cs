/*
 * Judges shots by calling checkshotresult directly on a frame held at stage 3, with no physics
 * involved. Judge puts player one at the table, swapping players and resetting the balls when
 * player two would break, then clears firstballhit and counts one cushion so that a shot is legal
 * by default. Shot records the first ball hit and marks the potted balls with ballspotted = 1,
 * which the judging turns to 2 once counted.
 */
using UnityEngine;
using Xunit;

// The rules of checkshotresult, grouped by game type.
public class RulesTests
{
    // A frame between two players in stage 3, player 1 at the table, legal balls set up.
    static maincameracontrol Judge(int game, System.Action saved = null)
    {
        maincameracontrol c = Harness.Game(game, 2, 2, saved);
        c.ToStage(3);
        // Player two was chosen to break, so the turn is passed and the balls re-racked to give
        // player one the table.
        if (c.currentplayer == 1)
        {
            c.changecurrentplayer = 1;
            c.SendMessage("resetallballs");
        }
        c.firstballhit = 0;
        c.cushionshit = 1;
        return c;
    }

    static void Shot(maincameracontrol c, int first, params int[] potted)
    {
        c.firstballhit = first;
        foreach (int b in potted) c.ballspotted[b] = 1;
        c.checkshotresult();
    }

    /// <summary>
    /// Each row gives the first ball hit, whether the cue ball was scratched, and the cushion
    /// count; every case is a foul.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 0)]  // cue ball potted
    [InlineData(0, 0, 1)]  // nothing hit
    [InlineData(5, 0, 1)]  // not the lowest ball first
    [InlineData(1, 0, 0)]  // no cushion and nothing potted
    public void NineBallFoulsPassTheTurnAndCount(int first, int scratched, int cushions)
    {
        maincameracontrol c = Judge(0);
        c.cueballscratched = scratched;
        c.cushionshit = cushions;
        Shot(c, first, scratched == 1 ? new[] { 0 } : new int[0]);
        Assert.Equal((1, 1, "1", "Foul"), (c.currentplayer, c.p1fouls, c.p1scoretext[0].text, c.p1breaktext[0].text));
        Assert.Equal("F       O       U       L", c.foultext[0].text);
        // A scratch sends player two to stage 1 to place the cue ball; the other fouls go to stage
        // 4.
        Assert.Equal(scratched == 1 ? 1 : 4, c.gamestage);
    }

    [Fact]
    public void NineBallLegalPotKeepsTheTurnAndFillsTheRow()
    {
        maincameracontrol c = Judge(0);
        Shot(c, 1, 3);
        // Ball 3 is now counted and marked 2, player one keeps the table, and the turn goes to
        // stage 4.
        Assert.Equal((0, 0, 4, 2), (c.currentplayer, c.p1fouls, c.gamestage, c.ballspotted[3]));
        Assert.Equal(c.ballimages[9], c.p1smallballimages[0].overrideSprite);
        Shot(c, 1, 4);
        // The newest potted ball takes slot 0 and the earlier one moves to slot 1; clearsmallballs
        // then fills the row with ballimages[20].
        Assert.Equal(c.ballimages[9], c.p1smallballimages[1].overrideSprite);
        Assert.Equal(c.ballimages[10], c.p1smallballimages[0].overrideSprite);
        c.SendMessage("clearsmallballs");
        Assert.Equal(c.ballimages[20], c.p1smallballimages[1].overrideSprite);
    }

    [Fact]
    public void NineBallPottedLegallyWinsTheFrame()
    {
        maincameracontrol c = Judge(0);
        Shot(c, 1, 9);
        // The 9 potted legally ends the frame in stage 21, credits player one and sets off a burst
        // of 100.
        Assert.Equal((1, 21, 1), (c.gameiswon, c.gamestage, c.p1frames));
        Assert.Equal("PLAYER ONE   WINS", c.foultext[0].text);
        Assert.Equal("Frames\n1  -  0", c.framestext[0].text);
        Assert.Equal(100, c.newfireworks[3].emission.bursts[0].count);
    }

    [Fact]
    public void NineBallPottedOnAFoulIsRespotted()
    {
        maincameracontrol c = Judge(0);
        Shot(c, 5, 9);
        Assert.Equal((0, 0, 1), (c.gameiswon, c.ballspotted[9], c.currentplayer));
        Assert.Equal(1, c.allballs[9].GetComponent<ballslowdown>().isinplay);
        // The respotted 9 is at least safedisttodrop from each of balls 0 to 8.
        for (int i = 0; i < 9; i++) Assert.True(Vector3.Distance(c.allballs[9].position, c.allballs[i].position) >= c.safedisttodrop);
    }

    [Fact]
    public void ThirdFoulInARowForfeitsUnderTheRule()
    {
        // With the three-foul rule on, player one's third foul in a row forfeits the frame to
        // player two.
        maincameracontrol c = Judge(0, () => PlayerPrefs.SetInt("threefoultype", 1));
        c.p1fouls = 2;
        Shot(c, 0);
        Assert.Equal((1, 1, 21), (c.frameisforfeit, c.gameiswon, c.gamestage));
        Assert.Equal(1, c.p2frames);
    }

    [Theory]
    [InlineData(1, 0)]  // winner breaks
    [InlineData(2, 1)]  // loser breaks
    public void BreakRuleChoosesTheNextBreaker(int rule, int breaker)
    {
        maincameracontrol c = Judge(0, () => PlayerPrefs.SetInt("breaktype", rule));
        Shot(c, 1, 9);
        // After 242 frames the next frame is at stage 1 with the 9 back on the table, the foul
        // count cleared, and the breaker chosen by the rule.
        Engine.Run(242);
        Assert.Equal((breaker, 1), (c.currentplayer, c.gamestage));
        Assert.Equal(0, c.ballspotted[9]);
        Assert.Equal(0, c.p1fouls);
    }

    [Fact]
    public void EightBallFirstPotSetsTheGroupsThenTheWrongGroupFouls()
    {
        maincameracontrol c = Judge(1);
        // The first pot, ball 3, gives player one group 0 and player two group 1, so ball 12 is
        // then illegal for player one.
        Shot(c, 3, 3);
        Assert.Equal((0, 1, 1, 0), (c.p1balltype, c.p2balltype, c.haschosenballtype, c.currentplayer));
        Assert.Equal(0, c.legalballstohit[12]);
        Shot(c, 12, 12);
        Assert.Equal((1, "F       O       U       L"), (c.currentplayer, c.foultext[0].text));
    }

    [Fact]
    public void EightBallPottedEarlyIsRespottedAndOnTheBlackWins()
    {
        maincameracontrol c = Judge(1);
        // The 8 potted together with a legal ball is respotted and does not win, and the turn
        // passes to player two.
        Shot(c, 3, 3, 8);
        Assert.Equal((0, 0, 1), (c.ballspotted[8], c.gameiswon, c.currentplayer));
        c.haschosenballtype = 1;
        c.currentballtype = 1;
        // Clearing balls 9 to 15 leaves group 1 with only the black, so SetupLegalBalls sets
        // playerisonblack.
        for (int i = 9; i < 16; i++) c.ballspotted[i] = 2;
        c.SetupLegalBalls();
        Assert.Equal(1, c.playerisonblack);
        Shot(c, 8, 8);
        Assert.Equal((1, 1, 21), (c.gameiswon, c.p2frames, c.gamestage));
        Assert.Equal("PLAYER TWO   WINS", c.foultext[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt("p2bestrun"));
    }

    [Fact]
    public void UkEightBallFoulGivesTheOpponentAFreeShot()
    {
        maincameracontrol c = Judge(2);
        Shot(c, 0);
        // The foul turns the table over and sets p1freeshots; player two's score text reads "1"
        // and the break text "Free Shot".
        Assert.Equal((1, 1, 0), (c.currentplayer, c.p1freeshots, c.p2freeshots));
        Assert.Equal(("1", "Free Shot"), (c.p2scoretext[0].text, c.p2breaktext[0].text));
        c.haschosenballtype = 1;
        c.currentballtype = 1;
        c.SetupLegalBalls();
        // On the free shot, hitting ball 3 first, outside group 1, is not a foul: player two keeps
        // the table and the free shot is used up.
        Shot(c, 3);
        Assert.Equal((1, 0), (c.currentplayer, c.p1freeshots));
    }

    [Fact]
    public void SnookerFoulGivesAtLeastFourOrTheBallsValue()
    {
        maincameracontrol c = Judge(3);
        Shot(c, 21);
        // Hitting the black first on a red is worth 7 to the opponent.
        Assert.Equal((0, 7, 1), (c.p1score, c.p2score, c.currentplayer));
        c.cueballscratched = 1;
        Shot(c, 1, 0);
        // A scratch off a red is worth the minimum of 4.
        Assert.Equal((4, 7), (c.p1score, c.p2score));
    }

    [Fact]
    public void SnookerRedThenColourScoresAndRespotsTheColour()
    {
        maincameracontrol c = Judge(3);
        Shot(c, 1, 1);
        // The red scores 1 and makes the next shot a colour, with chosencolour starting at 16.
        Assert.Equal((1, 0, 16, 0), (c.p1score, c.nextshotisred, c.chosencolour, c.currentplayer));
        Assert.Equal("Break  1", c.p1breaktext[0].text);
        c.chosencolour = 21;
        c.SetupLegalBalls();
        c.Put(21, 2, 2);
        Shot(c, 21, 21);
        Assert.Equal((8, 0, 1), (c.p1score, c.ballspotted[21], c.nextshotisred));
        // The potted black scores 7 for a break of 8 and is respotted at x = 8.6; the highest
        // break is saved.
        Assert.Equal(8.6f, c.allballs[21].position.x, 1);
        Assert.Equal(8, PlayerPrefs.GetInt("p1highestbreak"));
    }

    [Fact]
    public void SnookerColoursGoInOrderAndATieRespotsTheBlack()
    {
        maincameracontrol c = Judge(3);
        for (int i = 1; i < 21; i++) c.ballspotted[i] = 2;
        c.SetupLegalBalls();
        // With every red and the colours up to 20 cleared, only the black, 21, can be chosen.
        Assert.Equal(21, c.chosencolour);
        c.p1score = 0;
        c.p2score = 7;
        Shot(c, 21, 21);
        // A level score of 7-7 after the last black respots it and does not end the frame; the
        // next black wins it for player one.
        Assert.Equal((7, 7, 0, 0), (c.p1score, c.p2score, c.gameiswon, c.ballspotted[21]));
        Shot(c, 21, 21);
        Assert.Equal((1, 21, 1), (c.gameiswon, c.gamestage, c.p1frames));
    }
}
