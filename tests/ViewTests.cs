/*
 * These tests cover the in-game pause menu, re-racking, moving to the next frame, the camera views
 * and the objects that follow the cue ball. They also cover input from a controller, a remote on
 * platform 1 and the VR mode. Most tests start with Playing, which opens a game and moves it to
 * stage 3. Input is given through simulated keys, buttons and axes, through SendMessage calls that
 * stand for UI buttons, and through direct field changes, and then the engine runs for set numbers
 * of frames. Pause controls come in arrays indexed by canvas, and platform 2 uses index 2. Some
 * checks also read PlayerPrefs and Harness.Vars to confirm that a change from a menu was saved.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The pause menu, re-racking and new frames, cameras and view,
// controller and remote input, and VR mode.
public class ViewTests
{
    /// <summary>
    /// Finds the scene's EventSystem each time it is read, so it reflects the current scene.
    /// </summary>
    static EventSystem Events => GameObject.Find("EventSystem").GetComponent<EventSystem>();

    /// <summary>
    /// Opens a game on the given platform, by default 2, runs the optional step that seeds
    /// PlayerPrefs, and moves to stage 3.
    /// </summary>
    static maincameracontrol Playing(int platform = 2, int game = 0, System.Action saved = null)
    {
        maincameracontrol c = Harness.Game(game, 2, platform, saved);
        c.ToStage(3);
        return c;
    }

    [Fact]
    public void EscapeOpensThePlatformsPauseMenuWithTheCurrentSettings()
    {
        maincameracontrol c = Playing();
        c.usersensitivity = 1.3f;
        Input.Press("escape");
        Engine.Run(1);
        Assert.True(c.pausecanvas[2].enabled);
        Assert.False(c.pausecanvas[1].gameObject.activeSelf);
        Assert.True(Events.sendNavigationEvents);
        Assert.Equal(c.pausefirstobject[2], Events.currentSelectedGameObject);
        // The sliders show the values current when the menu opens: sensitivity as set just above,
        // and deadzone at its default of 0.2.
        Assert.Equal((1.3f, 0.2f), (c.sensitivityslider[2].value, c.deadzoneslider[2].value));
        Input.Press("Cancel");
        Engine.Run(1);
        Assert.False(c.pausecanvas[2].enabled);
        Input.Press("escape");
        Engine.Run(1);
        c.SendMessage("menujumppushed");
        c.SendMessage("enterjumpmode");
        // Starting jump mode from the menu closes the pause canvas, turns off UI navigation and
        // sets jumpmode to 1.
        Assert.Equal((false, false, 1), (c.pausecanvas[2].enabled, Events.sendNavigationEvents, c.jumpmode));
        c.SendMessage("menuexitpushed");
        // Exiting from the menu disables the whole EventSystem.
        Assert.False(Events.enabled);
    }

    [Fact]
    public void PauseTogglesAndSlidersAreSaved()
    {
        maincameracontrol c = Playing();
        c.usereversetoggle[2].isOn = true;
        c.SendMessage("menureversecontrolschanged");
        // When the toggle is on, the game uses -1 as a sign, but PlayerPrefs and Vars store 1.
        Assert.Equal((-1f, 1f, 1f), (c.usereverse, PlayerPrefs.GetFloat("usereverse"), Harness.Vars.usereverse));
        c.usereversetoggle[2].isOn = false;
        c.SendMessage("menureversecontrolschanged");
        // When the toggle is off, the game uses 1 and PlayerPrefs stores 0.
        Assert.Equal((1f, 0f), (c.usereverse, PlayerPrefs.GetFloat("usereverse")));
        c.usetilttoggle[2].isOn = false;
        c.SendMessage("menuusetiltchanged");
        c.deadzoneslider[2].value = 0.4f;
        c.SendMessage("menudeadzonechanged");
        c.sensitivityslider[2].value = 1.7f;
        c.SendMessage("menusensitivitychanged");
        Assert.Equal((0, 0.4f, 1.7f), (PlayerPrefs.GetInt("usingtilt"), PlayerPrefs.GetFloat("userdeadzone"), PlayerPrefs.GetFloat("usersensitivity")));
        Assert.Equal(0.4f, Harness.Vars.userdeadzone);
    }

    [Fact]
    public void ResignGivesTheFrameAwayOnlyOnAPlayersTurn()
    {
        maincameracontrol c = Playing();
        int player = c.currentplayer;
        c.SendMessage("menuresignpushed");
        Assert.Equal(21, c.gamestage);
        // The frame is counted for whichever player was not on turn.
        Assert.Equal(player == 0 ? (0, 1) : (1, 0), (c.p1frames, c.p2frames));
        Assert.Equal((player == 0 ? "PLAYER TWO" : "PLAYER ONE") + " WINS", c.foultext[0].text);

        c = Harness.Game(0, 1);
        c.iscpushot = 1;
        c.gamestage = 14;
        c.SendMessage("menuresignpushed");
        // While the computer is shooting, resigning changes neither the stage nor the frame
        // counts.
        Assert.Equal((14, 0, 0), (c.gamestage, c.p1frames, c.p2frames));
    }

    [Fact]
    public void RerackOnlyBeforeTheFirstShot()
    {
        maincameracontrol c = Playing();
        c.Put(3, 0, 0);
        c.p1fouls = 2;
        c.SendMessage("reloadbuttonpushed");
        // Before the first shot, reload goes back to stage 1, clears fouls and still allows a
        // re-rack.
        Assert.Equal((1, 0, 1), (c.gamestage, c.p1fouls, c.canrerack));
        Engine.Run(10);
        // Within 10 frames, the moved ball is back at its original position, checked to one
        // decimal place.
        Assert.Equal(c.allballs[3].GetComponent<ballslowdown>().originalpos.x, c.allballs[3].position.x, 1);

        c.ToStage(3);
        c.SendMessage("dropbuttonpushed");
        c.ToStage(5);
        c.Put(3, 0, 0);
        c.SendMessage("pointerdownonbackground");
        c.SendMessage("pointeruponbackground");
        // A shot played by pressing and releasing on the background removes the right to re-rack.
        Assert.Equal(0, c.canrerack);
        c.SendMessage("reloadbuttonpushed");
        // After that shot, reload leaves the game at stage 8.
        Assert.Equal(8, c.gamestage);
    }

    [Fact]
    public void AfterAFrameSpaceOrTimeStartsTheNextAndResetGoesToTheMenu()
    {
        maincameracontrol c = Playing();
        c.SendMessage("menuresignpushed");
        Input.Press("space");
        Engine.Run(1);
        Assert.Equal(1, c.gamestage);
        c.p1iscpu = 1;
        Input.Press("space");
        Engine.Run(1);
        // Pressing space to start the next frame turns p1iscpu off again.
        Assert.Equal(0, c.p1iscpu);
        c.SendMessage("menuresignpushed");
        Engine.Run(240);
        // Without a key press, the finished frame stays on stage 21 for 240 frames and moves to
        // stage 1 on the next frame.
        Assert.Equal(21, c.gamestage);
        Engine.Run(1);
        Assert.Equal(1, c.gamestage);
        c.SendMessage("resetbuttonpushed");
        Engine.Run(1);
        Assert.Equal(1, Engine.sceneIndex);
    }

    [Fact]
    public void CamerasCycleAndEaseToTheirViews()
    {
        maincameracontrol c = Playing();
        c.SendMessage("camerabuttonpushed");
        // One press moves currentcamera to 2, and the roving camera then eases toward
        // camerapositions[0].
        Assert.Equal(2, c.currentcamera);
        Engine.Run(200);
        Assert.Equal(c.camerapositions[0].position, c.rovingcamera.transform.position, new Near(0.05f));
        Input.Press("4");
        Engine.Run(200);
        Assert.Equal(c.camerapositions[2].position, c.rovingcamera.transform.position, new Near(0.05f));
        for (int i = 0; i < 4; i++) c.SendMessage("camerabuttonpushed");
        // Four more presses cycle back to camera 1, which makes the roving camera return to the
        // main camera's position.
        Assert.Equal((1, 1), (c.currentcamera, c.nextcamera));
        Engine.Run(300);
        Assert.Equal(c.thiscamera.transform.position, c.rovingcamera.transform.position, new Near(0.05f));
        // The audio listener takes the roving camera's rotation.
        Assert.Equal(c.rovingcamera.transform.rotation.eulerAngles, GameObject.Find("Listener").transform.eulerAngles, new Near(0.01f));
    }

    [Fact]
    public void FollowersSwivelsAndCueTrailTheCueBall()
    {
        maincameracontrol c = Playing();
        c.SendMessage("dropbuttonpushed");
        c.ToStage(5);
        c.Put(0, -3, 2);
        Engine.Run(2);
        Transform follower = c.ballfollower.transform, slower = c.ballfollowerslower.transform;
        // Two frames after the cue ball moves to x -3, the follower is still on its way, and the
        // slower follower is farther behind.
        Assert.True(follower.position.x > -5 && follower.position.x < -3);
        Assert.True(slower.position.x < follower.position.x);
        Assert.Equal(1, follower.position.y, 3);
        Engine.Run(100);
        // After 100 frames, the follower sits 1 unit above the ball.
        Assert.Equal(new Vector3(-3, 1, 2), follower.position, new Near(0.01f));
        Vector3 toTarget = GameObject.Find("Static Target").transform.position - c.allballs[0].position;
        // The swivel turns to face Static Target, with its yaw taken from atan2 of the x and z
        // offsets.
        Assert.Equal(Mathf.Atan2(toTarget.x, toTarget.z) * Mathf.Rad2Deg, c.ballfollowerswivel.transform.eulerAngles.y, 0);
        Transform shadow = c.allballs[0].transform.parent.Find("Shadow");
        // The shadow follows the ball's x and z at a height of 0.1195.
        Assert.Equal(new Vector3(-3, 0.1195f, 2), shadow.position, new Near(0.01f));
        c.cpushottarget.transform.position = new Vector3(-3, 1, 8);
        c.cpuballfollowerswivel.SendMessage("Instantmove", 0f);
        // With the target straight ahead along +z, Instantmove gives the CPU swivel a yaw of 0.
        Assert.Equal(0, c.cpuballfollowerswivel.transform.eulerAngles.y, 1);
        c.Put(0, -9.7f, 0);
        Engine.Run(60);
        // The long collider lifts the cue over the cushion behind the ball.
        Vector3 cue = c.cuemodelholder.transform.position - c.hittarget.transform.position;
        Assert.True(Vector3.Angle(cue, new Vector3(cue.x, 0, cue.z)) > 5);
    }

    /// <summary>
    /// Opens a game with the controller setting usingmfi saved as 1.
    /// </summary>
    static maincameracontrol Controller(int platform = 2) => Playing(platform, 0, () => PlayerPrefs.SetInt("usingmfi", 1));

    [Fact]
    public void ControllerButtonsDriveTheGame()
    {
        maincameracontrol c = Controller();
        Input.Press("L1butt");
        Engine.Run(1);
        Assert.True(c.controllayout[0].activeSelf);
        Input.Press("L1butt");
        // A second L1 press hides the layout again before the camera check.
        Engine.Run(1);
        Input.Press("Xbutt");
        Engine.Run(1);
        Assert.Equal(2, c.currentcamera);
        Input.Hold("Bbutt");
        Input.SetAxis("Right", 1);
        Vector3 before = c.allballs[0].position;
        Engine.Run(4);
        Input.Release("Bbutt");
        Input.SetAxis("Right", 0);
        Engine.Run(1);
        // Holding B with the Right axis at 1 for 4 frames moves the ball about 0.2.
        Assert.Equal(0.2f, (c.allballs[0].position - before).magnitude, 1);
        Input.Press("Abutt");
        Engine.Run(1);
        Assert.Equal(4, c.gamestage);
        c.ToStage(5);
        Input.Press("Ybutt");
        Engine.Run(1);
        Input.Press("Ybutt");
        Engine.Run(1);
        // Two presses of Y give jumpmode 2, and A at that point returns the game to stage 1.
        Assert.Equal(2, c.jumpmode);
        Input.Press("Abutt");
        Engine.Run(1);
        Assert.Equal(1, c.gamestage);
        c.ToStage(3);
        Input.SetAxis("L2butt", 1);
        // At stage 3, the L2 trigger is expected to leave the game at stage 1.
        Engine.Run(1);
        Input.SetAxis("L2butt", 0);
        Assert.Equal(1, c.gamestage);
        c.ToStage(3);
        c.SendMessage("dropbuttonpushed");
        c.ToStage(5);
        Engine.Run(40);
        Input.SetAxis("Fire1", 1);
        Engine.Run(1);
        Assert.Equal(1, c.abouttohit);
        Input.SetAxis("Fire1", 0.5f);
        Engine.Run(1);
        // A full Fire1 pull arms the shot, a half pull keeps stage 5, and letting go fires, which
        // gives stage 8.
        Assert.Equal(5, c.gamestage);
        Input.SetAxis("Fire1", 0);
        Engine.Run(1);
        Assert.Equal(8, c.gamestage);
        Engine.Run(60);
        Input.SetAxis("L2butt", 1);
        Engine.Run(1);
        // Once the shot is under way, L2 no longer changes the stage.
        Assert.Equal(8, c.gamestage);
    }

    [Fact]
    public void StickSwivelsAndZoomsOutsideTheDeadzone()
    {
        maincameracontrol c = Controller();
        Input.SetAxis("Horizontal", 0.15f);
        Engine.Run(10);
        // A stick value of 0.15 is inside the deadzone, so there is no swivel.
        Assert.Equal(0, c.manualswiveloffset);
        Input.SetAxis("Horizontal", -0.6f);
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        // A Horizontal value of -0.6 is expected to give an offset of -0.25 times the sensitivity,
        // and a full Vertical value a zoom of 0.5.
        Assert.Equal(-0.5f * 0.5f * c.usersensitivity, c.manualswiveloffset, 3);
        Assert.Equal(0.5f, c.zoomlevel, 3);
    }

    [Fact]
    public void RemoteAButtonArmsAndItsReleaseFires()
    {
        maincameracontrol c = Playing(1);
        // On platform 1 the game starts with paused at 2, and escape changes it to 0.
        Assert.Equal(2, c.paused);
        Input.Press("escape");
        Engine.Run(2);
        Assert.Equal(0, c.paused);
        c.SendMessage("menuresumepushed");
        Input.Press("Abutt");
        Engine.Run(2);
        // Pressing A after resuming gives stage 3 with paused back at 2.
        Assert.Equal((3, 2), (c.gamestage, c.paused));
        Input.Press("Abutt");
        Engine.Run(1);
        c.ToStage(5);
        Engine.Run(40);
        Input.Hold("Abutt");
        Engine.Run(1);
        Assert.Equal(1, c.abouttohit);
        Input.Release("Abutt");
        Engine.Run(1);
        // Holding A arms the shot, and releasing it fires.
        Assert.Equal(8, c.gamestage);
    }

    [Fact]
    public void VrModeUsesTheSecondSetAndItsBackButtonLeaves()
    {
        maincameracontrol c = Harness.Game(0, 2, 0, () => PlayerPrefs.SetInt("usingvr", 1));
        Assert.Equal((1, 3), (c.usingvr, c.currentpausecanvas));
        // In VR mode, names are written to the second text set, and the first set stays empty.
        Assert.Equal(("Player One", ""), (c.p1nametext[1].text, c.p1nametext[0].text));
        Assert.True(c.vrcam.activeSelf && c.thiscamera.enabled);
        // Both image effects on the roving camera are off in VR.
        Assert.False(c.rovingcamera.GetComponent<BloomOptimized>().enabled || c.rovingcamera.GetComponent<VignetteAndChromaticAberration>().enabled);
        Assert.False(c.maincanvas.gameObject.activeSelf);
        Engine.Run(70);
        // After 70 frames, pause canvas 3 uses the VR canvas's camera.
        Assert.Equal(c.mainvrcanvas.worldCamera, c.pausecanvas[3].worldCamera);
        c.vrcam.GetComponent<GvrViewer>().BackButtonPressed = true;
        Engine.Run(1);
        // The viewer's back button returns to scene 1.
        Assert.Equal(1, Engine.sceneIndex);
    }
}
