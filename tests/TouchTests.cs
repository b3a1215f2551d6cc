/*
 * These tests drive the game on platform 0 with simulated touches and tilt, checking aim,
 * placement and shooting. Drag adds one moved touch and runs one frame, so each call applies a
 * single swipe. Where a drag lands on the screen decides what it does: near the middle it swivels
 * or zooms, and near the lower right it moves the spin hit point. Tilt is tested against the
 * default deadzone of 0.2.
 */
using UnityEngine;
using Xunit;

// On a touch screen (platform 0): arrows, drags, the spin ball and tilt.
public class TouchTests
{
    /// <summary>
    /// Adds one moved touch at (x, y) with the given delta, then runs one frame so the game reads
    /// it.
    /// </summary>
    static void Drag(float x, float y, float dx, float dy)
    {
        Input.AddTouch(new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved });
        Engine.Run(1);
    }

    [Fact]
    public void ArrowsDragsAndTheSpinBallPlaceAimAndShoot()
    {
        // Tilt is switched off first so that it cannot change the swivel checks below.
        maincameracontrol c = Harness.Game(0, 2, 0, () => PlayerPrefs.SetInt("usingtilt", 0));
        c.ToStage(3);
        Assert.True(c.arrowholder.gameObject.activeSelf && c.arrowdropholder.gameObject.activeSelf);
        Vector3 before = c.allballs[0].position;
        c.SendMessage("arrowdowndown");
        Engine.Run(6);
        c.SendMessage("arrowdownup");
        // Holding the down arrow for 6 frames moves the cue ball about 0.3, checked to one decimal
        // place.
        Assert.Equal(0.3f, (c.allballs[0].position - before).magnitude, 1);
        c.SendMessage("pointerdownonball");
        Assert.Equal(4, c.gamestage);
        c.ToStage(5);

        Drag(800, 500, 20, 0);
        // The swipe is scaled by dpi and halved, then squared and multiplied by -0.06 and the
        // sensitivity. For example, at 100 dpi a 20-pixel swipe gives half = 10, so the offset is
        // 100 × -0.06 × sensitivity.
        float half = 20 / (Screen.dpi / 100) * 0.5f;
        Assert.Equal(half * half * -0.06f * c.usersensitivity, c.manualswiveloffset, 2);
        // A vertical drag over the same spot changes zoomlevel instead of the swivel.
        Drag(800, 500, 0, 20);
        Assert.Equal(1, c.zoomlevel, 1);
        // A drag near the lower right moves the spin hit point, making both rotations positive.
        Drag(1700, 200, -5, 5);
        Assert.True(c.hitpointholderrotatey > 0 && c.hitpointholderrotatex > 0);

        Engine.Run(40);
        Input.AddTouch(new Touch { position = new Vector2(1720, 180), phase = TouchPhase.Began });
        Engine.Run(1);
        c.SendMessage("pointerdownonball");
        // Touching the ball there arms the shot and sets both hit-point rotations to -20.
        Assert.Equal((1, -20f, -20f), (c.abouttohit, c.hitpointholderrotatey, c.hitpointholderrotatex));
        c.SendMessage("pointeruponball");
        // Releasing the pointer on the ball takes the game to stage 8.
        Assert.Equal(8, c.gamestage);
    }

    [Fact]
    public void TiltSwivelsOutsideTheDeadzone()
    {
        maincameracontrol c = Harness.Game(0, 2, 0);
        c.ToStage(3);
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Engine.Run(5);
        // An x tilt of 0.1 is inside the 0.2 deadzone, so there is no swivel.
        Assert.Equal(0, c.manualswiveloffset);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Engine.Run(1);
        // At 0.5 only the 0.3 beyond the deadzone counts, scaled by tiltmultiplier and the
        // sensitivity.
        Assert.Equal(0.3f * c.tiltmultiplier * c.usersensitivity, c.manualswiveloffset, 3);
    }
}
