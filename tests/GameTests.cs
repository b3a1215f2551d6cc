/*
 * Boots a frame through Harness.Game, then drives it with simulated input, SendMessage calls and
 * Engine.Run frames, and asserts on maincameracontrol's public fields. Most aiming and shot tests
 * start from Aiming, which drops the cue ball at (-4, 0), waits for stage 5 and moves every ball
 * but 1 and 9 aside, so the gamestage values 1, 3, 4, 5 and 8 seen here are points a turn passes
 * through. Positions use x along the table and z across it, with balls put at y = 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Frame set-up, cue-ball placement, aiming, the shot, ball events, lifting
// the cue ball and changing the target, and the rack triangle.
public class GameTests
{
    /// <summary>
    /// Reads the name of the first material on a ball's renderer, which shows which ball texture
    /// each rack slot was given.
    /// </summary>
    static string MaterialOf(maincameracontrol c, int ball) => c.allballs[ball].GetComponent<Renderer>().materials[0].name;

    /// <summary>
    /// Each row gives the game type, its ball count and the material names expected on balls 9 and
    /// 3; games 1 and 2 share a count of 16 but differ in textures.
    /// </summary>
    [Theory]
    [InlineData(0, 10, "Ball 9", "Ball 3")]
    [InlineData(1, 16, "Ball 9", "Ball 3")]
    [InlineData(2, 16, "Ball 16", "Ball 17")]
    [InlineData(3, 22, "Ball 17", "Ball 17")]
    public void EachGameRacksItsBalls(int game, int count, string nine, string three)
    {
        maincameracontrol c = Harness.Game(game);
        // Sixty frames let the rack settle before any position is read.
        Engine.Run(60);
        Assert.Equal(count, c.totalnumberofballs);
        Assert.Equal(count, Object.FindObjectsOfType<ballslowdown>().Length);
        // Each ball is tagged with its own index, so tag "0" is the cue ball.
        Assert.All(Enumerable.Range(0, count), i => Assert.Equal(i.ToString(), c.allballs[i].tag));
        // The first object ball sits at x = 5, or at 4.95 in game 3, and the cue ball at -5.1.
        Assert.Equal(game == 3 ? 4.95f : 5, c.allballs[1].position.x, 1);
        Assert.Equal(-5.1f, c.allballs[0].position.x, 1);
        Assert.Equal((nine, three), (MaterialOf(c, 9), MaterialOf(c, 3)));
        if (game == 3) Assert.Equal("Ball 23", MaterialOf(c, 21));
        // The cast uses Unity's object truthiness, so a triangle that is missing or destroyed
        // reads false; triangle1 exists only in game 0, triangle2 only in games 1 and 2, and game
        // 3 has neither.
        Assert.Equal(game == 0, (bool)c.triangle1);
        Assert.Equal(game == 1 || game == 2, (bool)c.triangle2);
        Assert.Equal(game == 3 ? "Shadow Snooker" : game == 2 ? "Shadow Pool" : "Shadow", c.tableshadow.materials[0].name);
        // The range starts at 1 to skip the cue ball; every object ball must rest within 0.01 of y
        // = 1.
        Assert.All(Enumerable.Range(1, count - 1), i => Assert.InRange(c.allballs[i].position.y, 0.99f, 1.01f));
    }

    /// <summary>
    /// Play type 0 makes both players CPU, 1 only player two, and 2 neither; each CPU player's name
    /// gets the "-CPU" suffix.
    /// </summary>
    [Theory]
    [InlineData(0, "Player One-CPU", "Player Two-CPU")]
    [InlineData(1, "Player One", "Player Two-CPU")]
    [InlineData(2, "Player One", "Player Two")]
    public void PlayTypeSetsNamesAndComputerPlayers(int play, string p1, string p2)
    {
        maincameracontrol c = Harness.Game(1, play);
        Assert.Equal((p1, p2), (c.p1nametext[0].text, c.p2nametext[0].text));
        Assert.Equal((play == 0 ? 1 : 0, play < 2 ? 1 : 0), (c.p1iscpu, c.p2iscpu));
        Assert.Equal("Local Rank : #11\nBest Run :0", c.p1infotext[0].text);
        // iscpushot copies the CPU flag of whichever player is at the table.
        Assert.Equal(c.currentplayer == 0 ? c.p1iscpu : c.p2iscpu, c.iscpushot);
    }

    [Fact]
    public void PlacementFollowsTheMouseWithinTheTableAndTheBreakLine()
    {
        maincameracontrol c = Harness.Game(0);
        c.ToStage(3);
        // With LShift held the mouse moves the cue ball; Mouse X drives z, and 20 frames at -5
        // push it all the way to the cross-table limit.
        Input.Hold("LShift");
        Input.SetAxis("Mouse X", -5);
        Engine.Run(20);
        Assert.Equal(c.maxzdisttodrop, c.allballs[0].position.z, 2);
        Input.SetAxis("Mouse X", 0);
        // Mouse Y drives x, and it is stopped at the break line rather than passing it.
        Input.SetAxis("Mouse Y", 5);
        Engine.Run(20);
        Input.Release("LShift");
        Input.SetAxis("Mouse Y", 0);
        Assert.Equal(c.breaklinedist, c.allballs[0].position.x, 2);
        Vector3 before = c.allballs[0].position;
        // The on-screen arrow and the "s" key each move the ball about 0.2 over four frames.
        c.SendMessage("arrowrightdown");
        Engine.Run(4);
        c.SendMessage("arrowrightup");
        Assert.Equal(0.2f, (c.allballs[0].position - before).magnitude, 1);
        before = c.allballs[0].position;
        Input.Hold("s");
        Engine.Run(4);
        Input.Release("s");
        Engine.Run(1);
        Assert.Equal(0.2f, (c.allballs[0].position - before).magnitude, 1);
    }

    [Fact]
    public void SnookerPlacementStaysInTheD()
    {
        maincameracontrol c = Harness.Game(3);
        c.ToStage(3);
        // Right mouse with both axes pushes the ball out to the edge of the D: it never passes the
        // break line and its distance from the point (breaklinedist, 0) equals breakcircledist.
        Input.Hold("mouse1");
        Input.SetAxis("Mouse X", 3);
        Input.SetAxis("Mouse Y", -3);
        Engine.Run(30);
        Vector3 p = c.allballs[0].position;
        Assert.True(p.x <= c.breaklinedist + 0.001f);
        Assert.Equal(c.breakcircledist, new Vector2(p.x - c.breaklinedist, p.z).magnitude, 2);
    }

    [Fact]
    public void DropIsRefusedNextToABallAndTakenOnAFreeSpot()
    {
        maincameracontrol c = Harness.Game(0);
        c.ToStage(3);
        // A spot 0.3 from ball 5 is too close, so the drop is refused: the stage stays at 3 and
        // the spaced-out BLOCKED text shows.
        c.allballs[0].transform.position = c.allballs[5].position + new Vector3(-0.3f, 0, 0);
        c.SendMessage("dropbuttonpushed");
        Assert.Equal((3, "B       L       O       C       K       E       D"), (c.gamestage, c.foultext[0].text));
        c.allballs[0].transform.position = new Vector3(-6, 1, 0);
        c.SendMessage("dropbuttonpushed");
        Assert.Equal(4, c.gamestage);
        // The drop spends 31 frames in stage 4 before reaching stage 5, after which the cue ball
        // is non-kinematic and rests at y = 1.
        Engine.Run(30);
        Assert.Equal(4, c.gamestage);
        Engine.Run(1);
        Assert.Equal(5, c.gamestage);
        Assert.False(c.allballs[0].isKinematic);
        Assert.Equal(1, c.allballs[0].position.y, 2);
    }

    // Stage 5 with the cue ball at (-4, 0) and ball 9 alone on the line to the static target.
    static maincameracontrol Aiming(int game = 0)
    {
        maincameracontrol c = Harness.Game(game);
        c.ToStage(3);
        c.allballs[0].transform.position = new Vector3(-4, 1, 0);
        c.SendMessage("dropbuttonpushed");
        c.ToStage(5);
        // Ball 9 goes to the origin on the cue ball's line and ball 1 beyond it at (5, 0); every
        // other ball is parked in rows near the top cushion.
        c.Clear(1, 9);
        c.Put(9, 0, 0);
        c.Put(1, 5, 0);
        // Waits up to 120 frames for the guide line, then 30 more for the aim to settle.
        Assert.True(Harness.RunUntil(() => c.isshowingline == 1, 120));
        Engine.Run(30);
        return c;
    }

    [Fact]
    public void GuideShowsTheGhostBallAndTheObjectBallsPath()
    {
        maincameracontrol c = Aiming();
        Assert.True(c.clearball1.GetComponent<Renderer>().enabled);
        // The ghost ball stops at x = -0.42, short of ball 9 at the origin, and the object ball's
        // path ends at 4.6, just short of ball 1 at x = 5.
        Assert.Equal(-0.42f, c.clearball1.transform.position.x, 1);
        Assert.Equal(0, c.clearball1.transform.position.z, 1);
        Assert.Equal(4.6f, c.clearball2smoothtarget.x, 1);
        Assert.True(c.lineholder2.GetComponent<Renderer>().enabled);
        Assert.Equal(c.allballs[0].position, c.lineholder1.GetComponent<LineRenderer>().positions[0]);
        // With nothing in its way the path runs over the slate's seams on to the cushion.
        c.Put(1, 5, -3);
        Engine.Run(2);
        Assert.Equal(9.8f, c.clearball2smoothtarget.x, 1);
    }

    [Fact]
    public void GuideBendsOffACushion()
    {
        maincameracontrol c = Aiming();
        // Moving the target across the table aims at the cushion; the ghost ball stops 0.22 short
        // of z = 5, and the object path comes back towards lower z and on to larger x.
        GameObject.Find("Static Target").transform.position = new Vector3(0, 1, 10);
        Engine.Run(60);
        Vector3 bounce = c.clearball1.transform.position;
        Assert.Equal(5 - 0.22f, bounce.z, 1);
        Assert.True(c.clearball2smoothtarget.z < bounce.z - 1 && c.clearball2smoothtarget.x > bounce.x + 0.5f);
    }

    [Fact]
    public void AimingAtAColourAfterARedNominatesIt()
    {
        maincameracontrol c = Aiming(3);
        // nextshotisred = 0 makes this a colour shot; ball 19 takes ball 9's place on the aim
        // line.
        c.nextshotisred = 0;
        c.Put(19, 0, 0);
        c.Put(9, 5, -4);
        Engine.Run(40);
        // The aimed colour becomes chosencolour; legalballstohit holds a ball's own index when it
        // may be hit and 0 when not, so the red, ball 1, is ruled out.
        Assert.Equal(19, c.chosencolour);
        Assert.Equal(19, c.legalballstohit[19]);
        Assert.Equal(0, c.legalballstohit[1]);
    }

    [Fact]
    public void MouseSwivelsZoomsAndSetsSpinWithinLimits()
    {
        maincameracontrol c = Aiming();
        Input.SetAxis("Mouse X", 2);
        Engine.Run(5);
        // Each frame adds axis × 0.4 × usersensitivity, so five frames at 2 give 4 ×
        // usersensitivity.
        Assert.Equal(5 * 2 * 0.4f * c.usersensitivity, c.manualswiveloffset, 1);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse ScrollWheel", 1);
        Engine.Run(20);
        Assert.Equal(10, c.zoomlevel);
        Input.SetAxis("Mouse ScrollWheel", 0);
        Input.Hold("Zed");
        // With "Zed" held, three frames at Mouse Y -30 take the zoom to -40.
        Input.SetAxis("Mouse Y", -30);
        Engine.Run(3);
        Assert.Equal(-40, c.zoomlevel);
        Input.Release("Zed");
        Input.SetAxis("Mouse Y", 5);
        Input.Hold("mouse1");
        // Right mouse with both axes moves the hit point, which is capped at ±70 on both
        // rotations.
        Input.SetAxis("Mouse X", 10);
        Engine.Run(10);
        Assert.Equal((-70f, 70f), (c.hitpointholderrotatey, c.hitpointholderrotatex));
        Engine.Run(100);
        // After 100 frames the camera's local z has eased to the zoom level of -40.
        Assert.Equal(-40, c.transform.localPosition.z, 0);
    }

    static void Fire(maincameracontrol c)
    {
        // A press and release on the background takes the shot.
        c.SendMessage("pointerdownonbackground");
        c.SendMessage("pointeruponbackground");
    }

    [Fact]
    public void ShotTakesPowerFromThePullBackAndSpinFromTheHitPoint()
    {
        maincameracontrol c = Aiming();
        c.hitpointholderrotatex = 30;
        c.hitpointholder.transform.localRotation = Quaternion.Euler(30, 0, 0);
        Engine.Run(1);
        // Power is the pull-back beyond 5.19 scaled by 1.9; for example, a local x of -10 gives
        // (10 - 5.19) × 1.9 ≈ 9.14.
        float power = (-c.cuemodelholder.transform.localPosition.x - 5.19f) * 1.9f;
        Vector3 line = c.cuemodelholder.transform.position - c.hittarget.transform.position;
        Vector3 aim = c.manualswiveller.transform.forward;
        Fire(c);
        Rigidbody cue = c.allballs[0];
        // The power goes along the cue, and only its share on the table's plane is kept.
        Assert.Equal(power * Flat(line).magnitude / line.magnitude, cue.velocity.magnitude, 1);
        Assert.True(Vector3.Dot(cue.velocity.normalized, aim) > 0.99f);
        // A 30-degree tilt of the hit point gives the ball a positive spin about the horizontal
        // axis at right angles to the aim.
        Assert.True(Vector3.Dot(cue.angularVelocity, Vector3.Cross(Vector3.up, aim)) > 0);
        // After the shot the turn is in stage 8, re-racking is off and its button is hidden.
        Assert.Equal((8, 0), (c.gamestage, c.canrerack));
        Assert.False(c.rerackbutton.gameObject.activeSelf);
        Assert.True(Harness.RunUntil(() => c.firstballhit != 0, 300));
        Assert.Equal(9, c.firstballhit);
    }

    // Lets the cue tilt to the mode's angle, then fires with the cue pulled well back.
    static Vector3 FireIn(maincameracontrol c, string mode, float sidespin)
    {
        c.SendMessage(mode);
        // Both the field and the transform are set so that the side spin holds from the first
        // frame.
        c.hitpointholderrotatey = sidespin;
        c.hitpointholder.transform.localRotation = Quaternion.Euler(c.hitpointholderrotatex, sidespin, 0);
        Engine.Run(300);
        // Waits until the cue is pulled back past -16 so that every mode fires with a long stroke.
        Assert.True(Harness.RunUntil(() => c.cuemodelholder.transform.localPosition.x < -16, 300));
        Fire(c);
        return c.allballs[0].velocity;
    }

    static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

    [Fact]
    public void JumpLeavesTheClothMasseCurvesAndSideSpinKeepsTheAim()
    {
        maincameracontrol c = Aiming();
        Vector3 aim = c.manualswiveller.transform.forward;
        // Even with 40 degrees of side spin, a normal shot leaves within one degree of the aim on
        // the table's plane.
        Assert.True(Vector3.Angle(Flat(FireIn(c, "enternormalmode", 40)), aim) < 1);

        c = Aiming();
        c.SendMessage("enterjumpmode");
        // Jump mode raises the cue's minimum angle to 60 and dims jump button 2 to alpha 0.4.
        Assert.Equal((1, 60f), (c.jumpmode, c.jumpcuemodelholder.GetComponent<cuemodelscript>().minimumangle));
        Assert.Equal(0.4f, c.jumpbuttons[2].image.color.a, 2);
        FireIn(c, "enterjumpmode", 0);
        Assert.Equal(0, c.jumpmode);
        // After the jump shot jumpmode reads 0, and the cue ball climbs above y = 1.5 within 60
        // frames.
        Assert.True(Harness.RunUntil(() => c.allballs[0].position.y > 1.5f, 60));

        c = Aiming();
        Vector3 start = FireIn(c, "entermassemode", 40);
        // A masse shot is driven down into the cloth, and within 40 frames its path turns more
        // than 30 degrees.
        Assert.True(start.y < -1);
        Engine.Run(40);
        Assert.True(Vector3.Angle(Flat(start), Flat(c.allballs[0].velocity)) > 30);
    }

    [Fact]
    public void BallsStopAndAPotIsMarkedWithItsSound()
    {
        maincameracontrol c = Aiming();
        c.Put(9, 9, 4);
        // Ball 9 is sent diagonally towards the corner at (9, 4) until it is marked as potted.
        c.allballs[9].velocity = new Vector3(4, 0, 4);
        Assert.True(Harness.RunUntil(() => c.ballspotted[9] == 1, 120));
        ballslowdown nine = c.allballs[9].GetComponent<ballslowdown>();
        Assert.True(nine.pocketedsound.isPlaying);
        Assert.Equal(0, nine.isinplay);
        Engine.Run(60);
        Assert.True(c.allballs[9].position.y < 0.6f);
        // The pocket sound has played exactly once even after 60 more frames, and the ball has
        // dropped below y = 0.6.
        Assert.Equal(1, nine.pocketedsound.timesPlayed);

        c.Put(5, 0, 0);
        c.allballs[5].velocity = new Vector3(3, 0, 1);
        c.ballsmoving[5] = 1;
        Assert.True(Harness.RunUntil(() => c.allballs[5].velocity.magnitude == 0, 600));
        Engine.Run(10);
        // The ballsmoving flag clears only some frames after the velocity has reached zero.
        Assert.Equal(0, c.ballsmoving[5]);
    }

    [Fact]
    public void ABallThatLeavesTheTableIsPottedAndPlayGoesOn()
    {
        maincameracontrol c = Aiming();
        Fire(c);
        Engine.Run(1);
        // The cue ball is put above the table and beyond the cushion line, so it counts as
        // scratched and the turn goes back to cue-ball placement in stage 3.
        c.allballs[0].transform.position = new Vector3(-6, 2, 6.5f);
        Assert.True(Harness.RunUntil(() => c.cueballscratched == 1, 120));
        c.ToStage(3);
    }

    [Fact]
    public void FirstHitCushionsAndTheImpactEffect()
    {
        maincameracontrol c = Aiming();
        // At speed 12 along x the cue ball meets ball 9 before any cushion, and that impact spawns
        // exactly one effect object.
        c.allballs[0].velocity = new Vector3(12, 0, 0);
        Assert.True(Harness.RunUntil(() => c.firstballhit != 0, 120));
        Assert.Equal(9, c.firstballhit);
        Assert.Equal(0, c.cushionshit);
        Assert.Single(Object.FindObjectsOfType<destroyprefab>());
        Assert.True(Harness.RunUntil(() => c.cushionshit > 0, 300));
        Engine.Run(300);
        // The effect object has destroyed itself within 300 frames.
        Assert.Empty(Object.FindObjectsOfType<destroyprefab>());
    }

    [Fact]
    public void ResetDropAndReadyMessages()
    {
        maincameracontrol c = Aiming();
        ballslowdown nine = c.allballs[9].GetComponent<ballslowdown>();
        c.ballspotted[9] = 1;
        // Resetball returns an object ball to its start, unmarks it as potted and makes it
        // non-kinematic again.
        c.allballs[9].SendMessage("Resetball", 1f);
        Assert.Equal((0, 1), (c.ballspotted[9], nine.isinplay));
        Assert.Equal(nine.originalpos.x, c.allballs[9].position.x, 1);
        Assert.False(c.allballs[9].isKinematic);
        // The cue ball stays kinematic after Resetball until Dropball releases it.
        c.allballs[0].SendMessage("Resetball", 1f);
        Assert.True(c.allballs[0].isKinematic);
        c.allballs[0].SendMessage("Dropball", 1f);
        Assert.False(c.allballs[0].isKinematic);
        c.allballs[9].angularDrag = 50;
        // Readyforshot sets angular drag to 0.75 and zeroes the ball's countdown.
        c.allballs[9].SendMessage("Readyforshot", 1f);
        Assert.Equal((0.75f, 0), (c.allballs[9].angularDrag, nine.ballcountdown));
        c.Put(9, 2, 2);
        // Resetballinplace keeps the ball's x but puts it back at its starting height.
        c.allballs[9].SendMessage("Resetballinplace", 1f);
        Assert.Equal(2, c.allballs[9].position.x, 2);
        Assert.Equal(nine.originalpos.y, c.allballs[9].position.y, 2);
    }

    [Fact]
    public void LiftingTheCueBallAndChangingTheTarget()
    {
        maincameracontrol c = Aiming(1);
        // Lifting the cue ball sends the turn back to stage 1, holds the ball kinematic and hides
        // jump button 3.
        c.SendMessage("liftcueball");
        Assert.Equal(1, c.gamestage);
        Assert.True(c.allballs[0].isKinematic);
        Assert.False(c.jumpbuttons[3].gameObject.activeSelf);
        c.ToStage(3);

        // Player 2 at the table takes the new group; player 1 keeps the other.
        c.currentplayer = 1;
        c.currentballtype = 0;
        c.SendMessage("changechosencolour");
        // Choosing group 1 for player two leaves group 0 to player one; then ball 12 becomes legal
        // and ball 3 does not.
        Assert.Equal((0, 1, 1), (c.p1balltype, c.p2balltype, c.currentballtype));
        Assert.Equal(12, c.legalballstohit[12]);
        Assert.Equal(0, c.legalballstohit[3]);
        Assert.Equal(c.ballimages[17], c.p2ballimage[0].overrideSprite);
        // With ballcanbechanged cleared, a further change is ignored.
        c.ballcanbechanged = 0;
        c.SendMessage("changechosencolour");
        Assert.Equal(1, c.currentballtype);
    }

    [Fact]
    public void SnookerTargetCyclesThroughTheColours()
    {
        maincameracontrol c = Aiming(3);
        c.nextshotisred = 0;
        c.chosencolour = 20;
        // Colour 20 steps to 21, and 21 wraps round to 16.
        c.SendMessage("changechosencolour");
        Assert.Equal(21, c.chosencolour);
        c.SendMessage("changechosencolour");
        Assert.Equal(16, c.chosencolour);
        Assert.Equal(c.ballimages[1], (c.currentplayer == 0 ? c.p1ballimage : c.p2ballimage)[0].overrideSprite);
    }

    [Fact]
    public void RackTriangleLetsGoRisesAndHides()
    {
        maincameracontrol c = Harness.Game(0);
        GameObject t = c.triangle1;
        // The triangle's collider stays on through frame 168 and is off by frame 172; the triangle
        // then rises and is hidden within 200 more frames.
        Engine.Run(168);
        Assert.True(t.GetComponent<Collider>().enabled);
        Engine.Run(4);
        Assert.False(t.GetComponent<Collider>().enabled);
        float y = t.transform.position.y;
        Engine.Run(30);
        Assert.True(t.transform.position.y > y);
        Engine.Run(200);
        Assert.False(t.GetComponent<Renderer>().enabled);
        // Resettriangle shows the triangle again with its collider on, back at y = 1.
        t.SendMessage("Resettriangle", 0.1f);
        Assert.True(t.GetComponent<Renderer>().enabled && t.GetComponent<Collider>().enabled);
        Assert.Equal(1, t.transform.position.y, 1);
    }
}
