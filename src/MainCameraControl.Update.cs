/*
 * Drives each frame of a cue-sports table scene from Unity's Update callback. It eases HUD
 * colours, scales and the camera toward target values, and advances a frame-counted state machine
 * held in gamestage and gamestagetimer. It also reads input from gamepad axes, platform buttons,
 * touch, mouse, tilt and keyboard, and writes the results into fields shared with the rest of the
 * class: the arrow flags, manualswiveloffset and manualswiveltarget, zoomlevel and zoomvec, the
 * hit-point rotations, and the cue ball's position while it is being placed in stage 3. Order
 * matters within one frame, because arrow flags set by the stick or gamepad are read later by the
 * placement and spin code. Every 30 frames it polls ballsmoving to decide whether a shot may be
 * taken, whether the aim guide is drawn, and when checkshotresult runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class maincameracontrol : MonoBehaviour
{
    public virtual void Update()
    {
        var pressed = true;
        // Comparing BackButtonPressed with the local true is the same as testing the property
        // directly. The viewer's back button is only read when usingvr is 1, and pressing it loads
        // scene index 1.
        if(usingvr == 1 && vrcam.GetComponent<GvrViewer>().BackButtonPressed == pressed)
        {
            SceneManager.LoadScene(1);
        }
        // jumpbuttons holds two parallel rows of five buttons, indices 0-4 and 5-9, so jumpmode +
        // 5 addresses the twin of the current mode's button. jumpmode must stay below 5. Lerp with
        // t = 0.05 closes 5% of the remaining gap each frame, so after 20 frames about 64% of the
        // way to white is covered (0.95^20 ≈ 0.36 left). The foul message fades far more slowly,
        // at 0.5% per frame.
        if(gamestage > 1)
        {
            jumpbuttons[jumpmode].image.color = Color.Lerp(jumpbuttons[jumpmode].image.color, Color.white, 0.05f);
            jumpbuttontexts[jumpmode].color = Color.white;
            jumpbuttons[jumpmode + 5].image.color = Color.Lerp(jumpbuttons[jumpmode + 5].image.color, Color.white, 0.05f);
            jumpbuttontexts[jumpmode + 5].color = Color.white;
            foultext[usingvr].color = Color.Lerp(foultext[usingvr].color, Color.clear, 0.005f);
        }
        // gametype selects the easing rate for score and break texts: 0 and 3 use about 1% per
        // frame, and 2 uses 2% and 3.7%. Any other gametype leaves these colours wherever other
        // code sets them.
        if(gametype == 0)
        {
            p1scoretext[usingvr].color = Color.Lerp(p1scoretext[usingvr].color, p1scoretargetcolor, 0.01f);
            p2scoretext[usingvr].color = Color.Lerp(p2scoretext[usingvr].color, p2scoretargetcolor, 0.01f);
            p1breaktext[usingvr].color = Color.Lerp(p1breaktext[usingvr].color, p1breaktargetcolor, 0.007f);
            p2breaktext[usingvr].color = Color.Lerp(p2breaktext[usingvr].color, p2breaktargetcolor, 0.007f);
        }
        if(gametype == 2)
        {
            p1scoretext[usingvr].color = Color.Lerp(p1scoretext[usingvr].color, p1scoretargetcolor, 0.02f);
            p2scoretext[usingvr].color = Color.Lerp(p2scoretext[usingvr].color, p2scoretargetcolor, 0.02f);
            p1breaktext[usingvr].color = Color.Lerp(p1breaktext[usingvr].color, p1breaktargetcolor, 0.037f);
            p2breaktext[usingvr].color = Color.Lerp(p2breaktext[usingvr].color, p2breaktargetcolor, 0.037f);
        }
        if(gametype == 3)
        {
            p1scoretext[usingvr].color = Color.Lerp(p1scoretext[usingvr].color, p1scoretargetcolor, 0.01f);
            p2scoretext[usingvr].color = Color.Lerp(p2scoretext[usingvr].color, p2scoretargetcolor, 0.01f);
            p1breaktext[usingvr].color = Color.Lerp(p1breaktext[usingvr].color, p1breaktargetcolor, 0.01f);
            p2breaktext[usingvr].color = Color.Lerp(p2breaktext[usingvr].color, p2breaktargetcolor, 0.01f);
        }
        // The player holders slide only along local x toward p1holdertargetx and p2holdertargetx,
        // keeping their current y and z. Ball images and score texts ease back to their
        // first-captured scales, so setting a larger scale elsewhere shows up as a pop that decays
        // at 9-10% per frame. Both sides use the p1 first-scale values as targets.
        p1holder[usingvr].transform.localPosition = Vector3.Lerp(p1holder[usingvr].transform.localPosition, new Vector3(p1holdertargetx, p1holder[usingvr].transform.localPosition.y, p1holder[usingvr].transform.localPosition.z), 0.1f);
        p2holder[usingvr].transform.localPosition = Vector3.Lerp(p2holder[usingvr].transform.localPosition, new Vector3(p2holdertargetx, p2holder[usingvr].transform.localPosition.y, p2holder[usingvr].transform.localPosition.z), 0.1f);
        p1ballimage[usingvr].transform.localScale = Vector3.Lerp(p1ballimage[usingvr].transform.localScale, p1ballfirstscale, 0.1f);
        p2ballimage[usingvr].transform.localScale = Vector3.Lerp(p2ballimage[usingvr].transform.localScale, p1ballfirstscale, 0.1f);
        p1scoretext[usingvr].transform.localScale = Vector3.Lerp(p1scoretext[usingvr].transform.localScale, p1scorefirstscale, 0.09f);
        p2scoretext[usingvr].transform.localScale = Vector3.Lerp(p2scoretext[usingvr].transform.localScale, p1scorefirstscale, 0.09f);
        p1smallballimages[0].transform.localScale = Vector3.Lerp(p1smallballimages[0].transform.localScale, p1smallballfirstscale, 0.1f);
        p2smallballimages[0].transform.localScale = Vector3.Lerp(p2smallballimages[0].transform.localScale, p1smallballfirstscale, 0.1f);
        // Stage timing counts frames, not seconds, so every wait below stretches or shrinks with
        // frame rate. The timer is incremented before the test, so "> 90" means stage 0 lasts 91
        // frames. Stage 1 then waits 61 frames and branches: a CPU shot goes to stage 6, and a
        // human shot goes to stage 3, the cue-ball placement stage.
        if(gamestage == 0)
        {
            gamestagetimer++;
            if(gamestagetimer > 90)
            {
                gamestagetimer = 0;
                gamestage = 1;
            }
        }
        if(gamestage == 1)
        {
            gamestagetimer++;
            if(gamestagetimer > 60)
            {
                gamestagetimer = 0;
                if(iscpushot == 1)
                {
                    gamestage = 6;
                }
                else
                {
                    gamestage = 3;
                    // The on-screen placement arrows are only shown for touch input. Other input
                    // methods move the ball through the stick, mouse or keys instead.
                    if(usingtouch == 1)
                    {
                        arrowholder.gameObject.SetActive(true);
                        arrowdropholder.gameObject.SetActive(true);
                    }
                    else
                    {
                        arrowholder.gameObject.SetActive(false);
                        arrowdropholder.gameObject.SetActive(false);
                    }
                }
            }
        }
        // Stage 4 waits 31 frames, then always hides the placement arrows. On the CPU path it
        // schedules Delayready by name in 1.5 s, hides all ten jump buttons and the spin image,
        // and jumps to stage 13. On the human path it clears the ghost-ball material, sends
        // Readytoshoot to the cue model, shows the jump buttons and spin image, and enters stage
        // 5, the aiming stage.
        if(gamestage == 4)
        {
            gamestagetimer++;
            if(gamestagetimer > 30)
            {
                arrowholder.gameObject.SetActive(false);
                arrowdropholder.gameObject.SetActive(false);
                gamestagetimer = 0;
                if(iscpushot == 1)
                {
                    Invoke("Delayready", 1.5f);
                    jumpbuttons[0].gameObject.SetActive(false);
                    jumpbuttons[1].gameObject.SetActive(false);
                    jumpbuttons[2].gameObject.SetActive(false);
                    jumpbuttons[3].gameObject.SetActive(false);
                    jumpbuttons[4].gameObject.SetActive(false);
                    spinimages[0].gameObject.SetActive(false);
                    jumpbuttons[5].gameObject.SetActive(false);
                    jumpbuttons[6].gameObject.SetActive(false);
                    jumpbuttons[7].gameObject.SetActive(false);
                    jumpbuttons[8].gameObject.SetActive(false);
                    jumpbuttons[9].gameObject.SetActive(false);
                    gamestage = 13;
                }
                else
                {
                    clearballmaterial.color = Color.clear;
                    cuemodelholder.SendMessage("Readytoshoot", 3f);
                    jumpbuttons[0].gameObject.SetActive(true);
                    jumpbuttons[1].gameObject.SetActive(true);
                    jumpbuttons[2].gameObject.SetActive(true);
                    jumpbuttons[5].gameObject.SetActive(true);
                    jumpbuttons[6].gameObject.SetActive(true);
                    jumpbuttons[7].gameObject.SetActive(true);
                    spinimages[0].gameObject.SetActive(true);
                    // Buttons 4 and 9 appear only when ballcanbechanged is positive, and 3 and 8
                    // only when ballcanbelifted is positive. Buttons 0-2, 5-7 and the spin image
                    // are shown every time this path runs.
                    if(ballcanbechanged > 0)
                    {
                        jumpbuttons[4].gameObject.SetActive(true);
                        jumpbuttons[9].gameObject.SetActive(true);
                    }
                    if(ballcanbelifted > 0)
                    {
                        jumpbuttons[3].gameObject.SetActive(true);
                        jumpbuttons[8].gameObject.SetActive(true);
                    }
                    gamestage = 5;
                }
            }
        }
        // Stage 6 runs cpuplacecueball exactly once, because it moves straight on to stage 12.
        // Stage 12 then waits 141 frames before stage 13.
        if(gamestage == 6)
        {
            cpuplacecueball();
            gamestagetimer = 0;
            gamestage = 12;
        }
        if(gamestage == 12)
        {
            gamestagetimer++;
            if(gamestagetimer > 140)
            {
                gamestagetimer = 0;
                gamestage = 13;
            }
        }
        // Invoke looks the methods up by name on this component, so renaming Delayready or
        // cpuchooseshot silently stops these calls. Stage 14 then waits 251 frames, which is about
        // 4.2 s at 60 frames per second. That leaves time for cpuchooseshot, scheduled for 0.9 s,
        // to run before stage 15 fires.
        if(gamestage == 13)
        {
            Invoke("Delayready", 1.5f);
            Invoke("cpuchooseshot", 0.9f);
            gamestagetimer = 0;
            gamestage = 14;
        }
        if(gamestage == 14)
        {
            gamestagetimer++;
            if(gamestagetimer > 250)
            {
                gamestagetimer = 0;
                gamestage = 15;
            }
        }
        // Stage 15 fires the CPU shot once: it sends Takingshot to the CPU cue model, then calls
        // takeashot. Stage 16 waits 31 frames and sets stage 17, which nothing in this method
        // advances.
        if(gamestage == 15)
        {
            gamestagetimer = 0;
            gamestage = 16;
            cpucuemodelholder.SendMessage("Takingshot", 0.1f);
            takeashot();
        }
        if(gamestage == 16)
        {
            gamestagetimer++;
            if(gamestagetimer > 30)
            {
                gamestagetimer = 0;
                gamestage = 17;
            }
        }
        // While the stage stays 21, resetallballs runs every 241 frames, because only the timer is
        // reset here. Pressing space in stage 21 calls it at once.
        if(gamestage == 21)
        {
            gamestagetimer++;
            if(gamestagetimer > 240)
            {
                resetallballs();
                gamestagetimer = 0;
            }
        }
        // The end sequence in stage 22 uses exact timer values so that each message is written on
        // a single frame. The rank appears at frame 150, the unlock message at 300 if p1nextplayer
        // is positive, and scene 1 loads once the timer passes 480.
        if(gamestage == 22)
        {
            gamestagetimer++;
            if(gamestagetimer > 480)
            {
                SceneManager.LoadScene(1);
            }
            if(gamestagetimer == 150)
            {
                // When ischamp is not 1 the shown rank is p1nextplayer + 1, otherwise it is
                // p1nextplayer itself. For example, p1nextplayer 3 shows "#4" normally and "#3"
                // for a champion.
                if(ischamp != 1)
                {
                    foultext[usingvr].text = "You are now ranked #" + (p1nextplayer + 1);
                    foultext[usingvr].color = Color.white;
                }
                else
                {
                    foultext[usingvr].text = "You are now ranked #" + p1nextplayer;
                    foultext[usingvr].color = Color.white;
                }
            }
            // The guard tests this component's p1nextplayer, but the name index is built from
            // varholderscript's own p1nextplayer. That value is looked up in cpuorder, and the
            // result is offset by 4 into cuenames. For example, if cpuorder[2] is 5, the text uses
            // cuenames[9]. With ischamp set to 1, the cpuorder index moves back by one.
            if(gamestagetimer == 300 && p1nextplayer > 0)
            {
                if(ischamp != 1)
                {
                    foultext[usingvr].text = varholder.GetComponent<varholderscript>().cuenames[4 + varholder.GetComponent<varholderscript>().cpuorder[varholder.GetComponent<varholderscript>().p1nextplayer]] + " Cue Unlocked!";
                    foultext[usingvr].color = Color.white;
                }
                else
                {
                    foultext[usingvr].text = varholder.GetComponent<varholderscript>().cuenames[4 + varholder.GetComponent<varholderscript>().cpuorder[varholder.GetComponent<varholderscript>().p1nextplayer - 1]] + " Cue Unlocked!";
                    foultext[usingvr].color = Color.white;
                }
            }
        }
        if(Input.GetButtonDown("L1butt") && usingmfi == 1)
        {
            if(!controllayout[usingvr].activeSelf)
            {
                controllayout[usingvr].SetActive(true);
            }
            else
            {
                controllayout[usingvr].SetActive(false);
            }
        }
        // The L2 trigger is treated as pressed above 0.9. reracktimer, set to 60, stops a held
        // trigger from firing every frame, so holding it repeats the action once per 60 frames.
        // canrerack decides whether that action is a re-rack or a change of chosen colour.
        if(reracktimer > 0)
        {
            reracktimer--;
        }
        if(reracktimer < 1 && !(Input.GetAxis("L2butt") <= 0.9f) && usingmfi == 1)
        {
            reracktimer = 60;
            if(canrerack == 1)
            {
                reloadbuttonpushed();
            }
            else
            {
                changechosencolour();
            }
        }
        if(Input.GetButtonDown("Xbutt") && usingmfi == 1)
        {
            camerabuttonpushed();
        }
        // A does nothing while the control layout overlay is up. Otherwise the current stage
        // decides its meaning: drop the cue ball in stage 3, lift it in stage 5.
        if(Input.GetButtonDown("Abutt") && usingmfi == 1 && !controllayout[usingvr].activeSelf)
        {
            if(gamestage == 3)
            {
                dropbuttonpushed();
            }
            if(gamestage == 5)
            {
                liftcueball();
            }
        }
        // The else-if chain reads jumpmode once, so a single Y press calls at most one of the
        // three enter methods, chosen by the mode at the moment of the press.
        if(Input.GetButtonDown("Ybutt") && usingmfi == 1)
        {
            if(jumpmode == 0)
            {
                enterjumpmode();
            }
            else if(jumpmode == 1)
            {
                entermassemode();
            }
            else if(jumpmode == 2)
            {
                enternormalmode();
            }
        }
        // pausetimer counts up and stops at 100, so other code can compare it against a threshold
        // without it overflowing.
        if(pausetimer < 100)
        {
            pausetimer++;
        }
        // This block handles platform 1 when usingmfi is 0. Releasing A, or a vertical
        // acceleration beyond ±1.5, is the shot trigger. While paused is not 2, the first trigger
        // only sets paused back to 2. A shot is taken only if an earlier A press armed abouttohit,
        // and only when cantakeashot is 1 in stage 5. The release test runs before the press test,
        // so a press and release in one frame cannot arm and fire together.
        if(plat == 1 && usingmfi == 0)
        {
            if(Input.GetButtonDown("Xbutt"))
            {
                camerabuttonpushed();
            }
            if(Input.GetButtonUp("Abutt") || (Input.acceleration.y > 1.5f || !(Input.acceleration.y >= -1.5f)))
            {
                if(paused == 2)
                {
                    viewcanswivel = 1;
                    if(abouttohit == 1)
                    {
                        abouttohit = 0;
                        if(cantakeashot == 1 && gamestage == 5)
                        {
                            cuemodelholder.SendMessage("Takingshot", 0.1f);
                            spinimages[0].color = Color.clear;
                            spinimages[1].color = Color.clear;
                            spinimages[2].color = Color.clear;
                            spinimages[0].gameObject.SetActive(false);
                            jumpbuttons[0].gameObject.SetActive(false);
                            jumpbuttons[1].gameObject.SetActive(false);
                            jumpbuttons[2].gameObject.SetActive(false);
                            jumpbuttons[3].gameObject.SetActive(false);
                            jumpbuttons[4].gameObject.SetActive(false);
                            jumpbuttons[5].gameObject.SetActive(false);
                            jumpbuttons[6].gameObject.SetActive(false);
                            jumpbuttons[7].gameObject.SetActive(false);
                            jumpbuttons[8].gameObject.SetActive(false);
                            jumpbuttons[9].gameObject.SetActive(false);
                            takeashot();
                        }
                    }
                }
                else
                {
                    paused = 2;
                }
            }
            // GameObject.Find runs on every A press and needs an object named EventSystem in the
            // scene. The press counts only while UI navigation events are off and paused is 2, so
            // A is not read both as a menu confirm and as a game action.
            if(Input.GetButtonDown("Abutt"))
            {
                var eventSystemObject = GameObject.Find("EventSystem");
                if(!eventSystemObject.GetComponent<EventSystem>().sendNavigationEvents && paused == 2)
                {
                    if(gamestage == 3)
                    {
                        dropbuttonpushed();
                    }
                    // Arming a shot sets abouttohit and sends Slowitdown. abouttohit also scales
                    // down every swivel, zoom and tilt input below, to 10-30%, for fine aiming.
                    if(gamestage == 5 && cantakeashot == 1)
                    {
                        abouttohit = 1;
                        cuemodelholder.SendMessage("Slowitdown", 0.8f);
                    }
                }
            }
            // The stick maps to arrow flags with a 0.6 threshold. Each pair of tests writes both
            // flags of its axis, so opposite directions exclude each other. For example, x = 0.8
            // sets arrowright to 1, and the left test then keeps arrowleft at 0.
            if(!(Input.GetAxis("Horizontal") <= 0.6f))
            {
                arrowleft = 0;
                arrowright = 1;
            }
            else
            {
                arrowright = 0;
            }
            if(!(Input.GetAxis("Horizontal") >= -0.6f))
            {
                arrowleft = 1;
                arrowright = 0;
            }
            else
            {
                arrowleft = 0;
            }
            if(!(Input.GetAxis("Vertical") <= 0.6f))
            {
                arrowdown = 0;
                arrowup = 1;
            }
            else
            {
                arrowup = 0;
            }
            if(!(Input.GetAxis("Vertical") >= -0.6f))
            {
                arrowdown = 1;
                arrowup = 0;
            }
            else
            {
                arrowdown = 0;
            }
        }
        // Holding B repurposes the Up and Right axes as digital arrows with a 0.9 threshold,
        // overwriting any flags set above for this frame. The swivel code below is skipped while B
        // is held, so the stick does not also turn the view.
        if(usingmfi == 1 && Input.GetButton("Bbutt"))
        {
            if(!(Input.GetAxis("Up") <= 0.9f) && usingmfi == 1)
            {
                arrowup = 1;
            }
            else
            {
                arrowup = 0;
            }
            if(!(Input.GetAxis("Up") >= -0.9f) && usingmfi == 1)
            {
                arrowdown = 1;
            }
            else
            {
                arrowdown = 0;
            }
            if(!(Input.GetAxis("Right") <= 0.9f) && usingmfi == 1)
            {
                arrowright = 1;
            }
            else
            {
                arrowright = 0;
            }
            if(!(Input.GetAxis("Right") >= -0.9f) && usingmfi == 1)
            {
                arrowleft = 1;
            }
            else
            {
                arrowleft = 0;
            }
        }
        // Fire1 arms above 0.9 and fires only once it falls below 0.05. The gap between the two
        // thresholds stops a trigger resting mid-travel from toggling. If the stage is no longer
        // 5, or balls are moving at release, abouttohit is cleared without a shot.
        if(abouttohit == 0 && !(Input.GetAxis("Fire1") <= 0.9f) && usingmfi == 1 && cantakeashot == 1 && gamestage == 5)
        {
            abouttohit = 1;
            cuemodelholder.SendMessage("Slowitdown", 0.8f);
        }
        if(abouttohit == 1 && !(Input.GetAxis("Fire1") >= 0.05f) && usingmfi == 1)
        {
            viewcanswivel = 1;
            if(abouttohit == 1)
            {
                abouttohit = 0;
                if(cantakeashot == 1 && gamestage == 5)
                {
                    // Firing a shot clears and hides the spin indicator and all ten jump buttons
                    // before takeashot, so nothing stays usable while the balls roll. The
                    // platform-1 release path above does the same.
                    cuemodelholder.SendMessage("Takingshot", 0.1f);
                    spinimages[0].color = Color.clear;
                    spinimages[1].color = Color.clear;
                    spinimages[2].color = Color.clear;
                    spinimages[0].gameObject.SetActive(false);
                    jumpbuttons[0].gameObject.SetActive(false);
                    jumpbuttons[1].gameObject.SetActive(false);
                    jumpbuttons[2].gameObject.SetActive(false);
                    jumpbuttons[3].gameObject.SetActive(false);
                    jumpbuttons[4].gameObject.SetActive(false);
                    jumpbuttons[5].gameObject.SetActive(false);
                    jumpbuttons[6].gameObject.SetActive(false);
                    jumpbuttons[7].gameObject.SetActive(false);
                    jumpbuttons[8].gameObject.SetActive(false);
                    jumpbuttons[9].gameObject.SetActive(false);
                    takeashot();
                }
            }
        }
        // showmenu is paired with paused = 0. On platform 1 the next A release then only restores
        // paused to 2 instead of firing a shot.
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Cancel"))
        {
            showmenu();
            paused = 0;
        }
        // Key 1 returns to the main view. The roving camera stays the enabled camera and eases
        // toward the disabled thiscamera's pose, starting at the slow rate camsmoother = 0.05.
        // Both canvases are re-pointed at the roving camera so screen-space UI keeps rendering.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            currentcamera = 1;
            thiscamera.enabled = false;
            rovingcamera.enabled = true;
            maincanvas.worldCamera = rovingcamera;
            pausecanvas[currentpausecanvas].worldCamera = rovingcamera;
            camsmoother = 0.05f;
            camsmoothercount = 0;
        }
        // Keys 2-5 select camerapositions[0..3], and currentcamera becomes the index plus 2. When
        // leaving view 1, the roving camera is first snapped to thiscamera's pose so the glide
        // starts from what the player is currently seeing.
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            if(currentcamera == 1)
            {
                rovingcamera.transform.position = thiscamera.transform.position;
                rovingcamera.transform.rotation = thiscamera.transform.rotation;
            }
            thiscamera.enabled = false;
            rovingcamera.enabled = true;
            rovingcameratarget.transform.position = camerapositions[0].transform.position;
            rovingcameratarget.transform.rotation = camerapositions[0].transform.rotation;
            maincanvas.worldCamera = rovingcamera;
            pausecanvas[currentpausecanvas].worldCamera = rovingcamera;
            currentcamera = 2;
        }
        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            if(currentcamera == 1)
            {
                rovingcamera.transform.position = thiscamera.transform.position;
                rovingcamera.transform.rotation = thiscamera.transform.rotation;
            }
            thiscamera.enabled = false;
            rovingcamera.enabled = true;
            rovingcameratarget.transform.position = camerapositions[1].transform.position;
            rovingcameratarget.transform.rotation = camerapositions[1].transform.rotation;
            maincanvas.worldCamera = rovingcamera;
            pausecanvas[currentpausecanvas].worldCamera = rovingcamera;
            currentcamera = 3;
        }
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            if(currentcamera == 1)
            {
                rovingcamera.transform.position = thiscamera.transform.position;
                rovingcamera.transform.rotation = thiscamera.transform.rotation;
            }
            thiscamera.enabled = false;
            rovingcamera.enabled = true;
            rovingcameratarget.transform.position = camerapositions[2].transform.position;
            rovingcameratarget.transform.rotation = camerapositions[2].transform.rotation;
            maincanvas.worldCamera = rovingcamera;
            pausecanvas[currentpausecanvas].worldCamera = rovingcamera;
            currentcamera = 4;
        }
        if(Input.GetKeyDown(KeyCode.Alpha5))
        {
            if(currentcamera == 1)
            {
                rovingcamera.transform.position = thiscamera.transform.position;
                rovingcamera.transform.rotation = thiscamera.transform.rotation;
            }
            thiscamera.enabled = false;
            rovingcamera.enabled = true;
            rovingcameratarget.transform.position = camerapositions[3].transform.position;
            rovingcameratarget.transform.rotation = camerapositions[3].transform.rotation;
            maincanvas.worldCamera = rovingcamera;
            pausecanvas[currentpausecanvas].worldCamera = rovingcamera;
            currentcamera = 5;
        }
        // Preset views ease at 5% per frame. The main view uses camsmoother, which holds at 0.05
        // for 200 frames and then rises by 0.001 per frame until it reaches 0.3. That is about 250
        // more frames, 0.05 + 250 × 0.001, so roughly 450 frames after pressing 1 the follow
        // becomes tight.
        if(currentcamera > 1)
        {
            rovingcamera.transform.position = Vector3.Lerp(rovingcamera.transform.position, rovingcameratarget.transform.position, 0.05f);
            rovingcamera.transform.rotation = Quaternion.Lerp(rovingcamera.transform.rotation, rovingcameratarget.transform.rotation, 0.05f);
        }
        else
        {
            rovingcamera.transform.position = Vector3.Lerp(rovingcamera.transform.position, thiscamera.transform.position, camsmoother);
            rovingcamera.transform.rotation = Quaternion.Lerp(rovingcamera.transform.rotation, thiscamera.transform.rotation, camsmoother);
            if(camsmoothercount < 200)
            {
                camsmoothercount++;
            }
            else if(!(camsmoother >= 0.3f))
            {
                camsmoother += 0.001f;
            }
        }
        // Space resets the balls immediately in stage 21. In any other stage it sets p1iscpu to 0.
        if(Input.GetKeyDown("space"))
        {
            if(gamestage == 21)
            {
                resetallballs();
            }
            else
            {
                p1iscpu = 0;
            }
        }
        // Stick swivel and zoom are skipped while the pause canvas is shown or B is held. The
        // dead-zone rescale (v - dz) / (1 - dz) makes output start at 0 at the dead-zone edge and
        // reach 1 at full deflection. For example, with dz 0.2 and x 0.6 the result is 0.4 / 0.8 =
        // 0.5.
        if(usingmfi == 1 && !pausecanvas[currentpausecanvas].enabled && !Input.GetButton("Bbutt"))
        {
            var stickX = Input.GetAxis("Horizontal");
            var stickY = Input.GetAxis("Vertical");
            if(stickX < -userdeadzone || stickX > userdeadzone || stickY < -userdeadzone || !(stickY <= userdeadzone))
            {
                float swivelInput = 0;
                if(!(stickX >= -userdeadzone))
                {
                    swivelInput = (stickX + userdeadzone) / (1f - userdeadzone);
                }
                if(!(stickX <= userdeadzone))
                {
                    swivelInput = (stickX - userdeadzone) / (1f - userdeadzone);
                }
                if(abouttohit == 1)
                {
                    swivelInput *= 0.1f;
                }
                if(stickY != 0)
                {
                    float zoomInput = 0;
                    if(!(stickY >= -userdeadzone))
                    {
                        zoomInput = (stickY + userdeadzone) / (1f - userdeadzone);
                    }
                    if(!(stickY <= userdeadzone))
                    {
                        zoomInput = (stickY - userdeadzone) / (1f - userdeadzone);
                    }
                    if(abouttohit == 1)
                    {
                        zoomInput *= 0.1f;
                    }
                    // Zoom changes by half the stick value per frame and is clamped to -40..10.
                    // zoomvec is rebuilt from zoomlevel each time, because other code uses the
                    // vector and not the number.
                    zoomlevel += zoomInput * 0.5f;
                    if(!(zoomlevel <= 10))
                    {
                        zoomlevel = 10;
                    }
                    if(!(zoomlevel >= -40))
                    {
                        zoomlevel = -40;
                    }
                    zoomvec = new Vector3(0, 0, zoomlevel);
                }
                // manualswiveloffset accumulates across frames, scaled by usersensitivity and
                // signed by usereverse. With manualswiveloffsetmulti set to 1 the following
                // multiply leaves it unchanged. manualswiveltarget is rebuilt from the offset on
                // every pass.
                manualswiveloffsetmulti = 1f;
                manualswiveloffset += swivelInput * 0.5f * usersensitivity * usereverse;
                manualswiveloffset *= manualswiveloffsetmulti;
                manualswiveltarget = Quaternion.Euler(new Vector3(0, manualswiveller.transform.localRotation.y + manualswiveloffset, 0));
            }
        }
        if(usingtouch == 1)
        {
            // Touch swivel is suppressed in stage 3 while any arrow flag is set, so a finger on
            // the placement arrows moves the ball without also turning the view.
            if(arrowup == 0 && arrowdown == 0 && arrowleft == 0 && arrowright == 0 || gamestage != 3)
            {
                float touchDeltaX = 0;
                float touchDeltaY = 0;
                var closestDistance = 500000f;
                var touchIndex = 0;
                var touches = Input.touches;
                // Only moved touches count. Among those outside the spin ball's radius, the
                // closest to its centre drives the view. closestDistance starts at 500000 so the
                // first qualifying touch always wins.
                for(var touchCount = touches.Length; touchIndex < touchCount; touchIndex++)
                {
                    var touch = touches[touchIndex];
                    if(touch.phase == TouchPhase.Moved)
                    {
                        var distance = Vector2.Distance(touch.position, tchballcentre);
                        // tchballcentre lying off-screen acts as a "not yet measured" marker. The
                        // spin image's corners are then projected to screen space: GetWorldCorners
                        // returns bottom-left, top-left, top-right, bottom-right, so indices 1 and
                        // 3 are opposite corners. A camera is passed only for camera or
                        // world-space canvases; overlay canvases use null. The radius is half the
                        // width, made positive.
                        if(tchballcentre.x > Screen.width || !(tchballcentre.y <= Screen.height))
                        {
                            spinimages[0].rectTransform.GetWorldCorners(corners);
                            Vector2 topLeft;
                            Vector2 bottomRight;
                            if(maincanvas.renderMode == RenderMode.ScreenSpaceCamera || maincanvas.renderMode == RenderMode.WorldSpace)
                            {
                                topLeft = RectTransformUtility.WorldToScreenPoint(maincanvas.worldCamera, corners[1]);
                                bottomRight = RectTransformUtility.WorldToScreenPoint(maincanvas.worldCamera, corners[3]);
                            }
                            else
                            {
                                topLeft = RectTransformUtility.WorldToScreenPoint(null, corners[1]);
                                bottomRight = RectTransformUtility.WorldToScreenPoint(null, corners[3]);
                            }
                            tchballcentre = (topLeft + bottomRight) / 2f;
                            tchballradius = (topLeft.x - bottomRight.x) * 0.5f;
                            if(!(tchballradius >= 0))
                            {
                                tchballradius = (bottomRight.x - topLeft.x) * 0.5f;
                            }
                            distance = Vector2.Distance(touch.position, tchballcentre);
                        }
                        if(!(distance <= tchballradius) && !(distance >= closestDistance))
                        {
                            closestDistance = distance;
                            // Dividing by dpi / 100 makes a drag count the same physical distance
                            // on any screen: at 400 dpi, a 20-pixel move becomes 5. At 50 dpi or
                            // below, which includes Unity reporting 0 when it cannot tell, raw
                            // pixels are used.
                            if(!(Screen.dpi <= 50))
                            {
                                touchDeltaX = touch.deltaPosition.x / (Screen.dpi / 100f);
                                touchDeltaY = touch.deltaPosition.y / (Screen.dpi / 100f);
                            }
                            else
                            {
                                touchDeltaX = touch.deltaPosition.x;
                                touchDeltaY = touch.deltaPosition.y;
                            }
                        }
                    }
                }
                if(touchDeltaX != 0 || touchDeltaY != 0)
                {
                    if(abouttohit == 1)
                    {
                        touchDeltaX *= 0.3f;
                        touchDeltaY *= 0.3f;
                    }
                    // A mostly vertical drag zooms at 0.05 per unit, while the horizontal part
                    // always swivels. Halving and then squaring with the sign kept makes small
                    // drags fine and fast ones coarse. For example, a delta of 10 becomes 5, then
                    // 25, then -1.5 of offset before sensitivity and reverse.
                    if(!(touchDeltaX * touchDeltaX >= touchDeltaY * touchDeltaY))
                    {
                        zoomlevel += touchDeltaY * 0.05f;
                        if(!(zoomlevel <= 10))
                        {
                            zoomlevel = 10;
                        }
                        if(!(zoomlevel >= -40))
                        {
                            zoomlevel = -40;
                        }
                        zoomvec = new Vector3(0, 0, zoomlevel);
                    }
                    manualswiveloffsetmulti = 1f;
                    // Setting togglemanualrotate to 1 turns off the WASD placement block further
                    // down. Mouse swivelling sets it back to 0.
                    togglemanualrotate = 1;
                    touchDeltaX *= 0.5f;
                    if(!(touchDeltaX <= 0))
                    {
                        touchDeltaX *= touchDeltaX;
                    }
                    else
                    {
                        touchDeltaX *= -touchDeltaX;
                    }
                    manualswiveloffset += touchDeltaX * -0.06f * usersensitivity * usereverse;
                }
                // Applied every frame, even with no touch, so manualswiveltarget always reflects
                // the current offset.
                manualswiveloffset *= manualswiveloffsetmulti;
                manualswiveltarget = Quaternion.Euler(new Vector3(0, manualswiveller.transform.localRotation.y + manualswiveloffset, 0));
            }
        }
        // Mouse input has three modes. Holding Zed zooms by vertical motion. The right button or
        // LShift moves the cue ball in stage 3 or sets spin in stage 5. Otherwise, horizontal
        // motion swivels the view if viewcanswivel is 1.
        if(usingmouse == 1)
        {
            var mouseX = Input.GetAxis("Mouse X");
            var mouseY = Input.GetAxis("Mouse Y");
            if(mouseX != 0 || mouseY != 0)
            {
                if(abouttohit == 1)
                {
                    mouseX *= 0.3f;
                    mouseY *= 0.3f;
                }
                if(Input.GetButton("Zed"))
                {
                    zoomlevel += mouseY;
                    if(!(zoomlevel <= 10))
                    {
                        zoomlevel = 10;
                    }
                    if(!(zoomlevel >= -40))
                    {
                        zoomlevel = -40;
                    }
                    zoomvec = new Vector3(0, 0, zoomlevel);
                }
                else if(Input.GetMouseButton(1) || Input.GetButton("LShift"))
                {
                    if(gamestage == 3)
                    {
                        // The mouse vector is rotated by the negative view yaw, so moving the
                        // mouse up pushes the ball away from the viewer whatever the camera
                        // heading. View 1 adds manualswiveloffset to the follower's yaw, and
                        // preset views use the roving camera's yaw. The 2D result maps x to world
                        // x and y to world z.
                        var mouseMove = new Vector2(mouseX, mouseY);
                        Vector2 rotatedMove = new Vector2();
                        if(currentcamera == 1)
                        {
                            rotatedMove = Quaternion.Euler(0, 0, 0 - ballfollowerswivel.transform.eulerAngles.y - manualswiveloffset) * mouseMove;
                        }
                        else
                        {
                            rotatedMove = Quaternion.Euler(0, 0, 0 - rovingcamera.transform.eulerAngles.y) * mouseMove;
                        }
                        var newX = allballs[0].position.x + rotatedMove.x * 0.1f;
                        var newZ = allballs[0].position.z + rotatedMove.y * 0.1f;
                        if(!(newX <= maxxdisttodrop))
                        {
                            newX = maxxdisttodrop;
                        }
                        if(!(newX >= -maxxdisttodrop))
                        {
                            newX = -maxxdisttodrop;
                        }
                        if(!(newZ <= maxzdisttodrop))
                        {
                            newZ = maxzdisttodrop;
                        }
                        if(!(newZ >= -maxzdisttodrop))
                        {
                            newZ = -maxzdisttodrop;
                        }
                        if(shotisbreak == 1 || gametype != 0)
                        {
                            if(!(newX <= breaklinedist))
                            {
                                newX = breaklinedist;
                            }
                            if(gametype == 3 || gametype == 2)
                            {
                                var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                                if(!(fromBreakCentre.magnitude <= breakcircledist))
                                {
                                    var clamped = fromBreakCentre.normalized * breakcircledist;
                                    newX = breaklinedist - clamped.x;
                                    newZ = clamped.y;
                                }
                            }
                        }
                        allballs[0].transform.position = new Vector3(newX, allballs[0].transform.position.y, newZ);
                    }
                    if(gamestage == 5)
                    {
                        // Spin is stored as hit-point rotations, in degrees, around x and y, each
                        // clamped to ±70. Mouse motion counts double. The touch and arrow paths
                        // below clamp to the same limits.
                        hitpointholderrotatex += mouseY * 2f;
                        hitpointholderrotatey -= mouseX * 2f;
                        if(!(hitpointholderrotatex <= 70f))
                        {
                            hitpointholderrotatex = 70f;
                        }
                        if(!(hitpointholderrotatex >= -70f))
                        {
                            hitpointholderrotatex = -70f;
                        }
                        if(!(hitpointholderrotatey <= 70f))
                        {
                            hitpointholderrotatey = 70f;
                        }
                        if(!(hitpointholderrotatey >= -70f))
                        {
                            hitpointholderrotatey = -70f;
                        }
                        hitpointholder.transform.localRotation = Quaternion.Euler(hitpointholderrotatex, hitpointholderrotatey, 0);
                    }
                }
                else
                {
                    // This path sets togglemanualrotate to 0, which hands placement back to the
                    // WASD keys.
                    if(viewcanswivel == 1)
                    {
                        manualswiveloffsetmulti = 1f;
                        togglemanualrotate = 0;
                        manualswiveloffset += mouseX * 0.4f * usersensitivity * usereverse;
                    }
                }
            }
            manualswiveloffset *= manualswiveloffsetmulti;
            manualswiveltarget = Quaternion.Euler(new Vector3(0, manualswiveller.transform.localRotation.y + manualswiveloffset, 0));
            // The scroll wheel moves zoom by a fixed 1 per frame whenever the axis is non-zero,
            // regardless of how far it scrolled, clamping only toward the side being moved.
            if(!(Input.GetAxis("Mouse ScrollWheel") <= 0))
            {
                zoomlevel += 1;
                if(!(zoomlevel <= 10))
                {
                    zoomlevel = 10;
                }
                zoomvec = new Vector3(0, 0, zoomlevel);
            }
            if(!(Input.GetAxis("Mouse ScrollWheel") >= 0))
            {
                zoomlevel -= 1;
                if(!(zoomlevel >= -40))
                {
                    zoomlevel = -40;
                }
                zoomvec = new Vector3(0, 0, zoomlevel);
            }
        }
        centreholder[usingvr].color = Color.Lerp(centreholder[usingvr].color, Color.white, 0.05f);
        // Spin by touch uses the opposite filter to swivel: the closest moved touch inside the
        // spin ball's radius. Here the lazy centre measurement is triggered only by an off-screen
        // x.
        if(usingtouch == 1 && gamestage == 5)
        {
            float spinDeltaX = 0;
            float spinDeltaY = 0;
            var closestDistance = 50000f;
            var touchIndex = 0;
            var touches = Input.touches;
            for(var touchCount = touches.Length; touchIndex < touchCount; touchIndex++)
            {
                var touch = touches[touchIndex];
                if(touch.phase == TouchPhase.Moved)
                {
                    var distance = Vector2.Distance(touch.position, tchballcentre);
                    if(!(tchballcentre.x <= Screen.width))
                    {
                        spinimages[0].rectTransform.GetWorldCorners(corners);
                        Vector2 topLeft;
                        Vector2 bottomRight;
                        if(maincanvas.renderMode == RenderMode.ScreenSpaceCamera || maincanvas.renderMode == RenderMode.WorldSpace)
                        {
                            topLeft = RectTransformUtility.WorldToScreenPoint(maincanvas.worldCamera, corners[1]);
                            bottomRight = RectTransformUtility.WorldToScreenPoint(maincanvas.worldCamera, corners[3]);
                        }
                        else
                        {
                            topLeft = RectTransformUtility.WorldToScreenPoint(null, corners[1]);
                            bottomRight = RectTransformUtility.WorldToScreenPoint(null, corners[3]);
                        }
                        tchballcentre = (topLeft + bottomRight) / 2f;
                        tchballradius = (topLeft.x - bottomRight.x) * 0.5f;
                        if(!(tchballradius >= 0))
                        {
                            tchballradius = (bottomRight.x - topLeft.x) * 0.5f;
                        }
                        distance = Vector2.Distance(touch.position, tchballcentre);
                    }
                    if(!(distance >= tchballradius) && !(distance >= closestDistance))
                    {
                        closestDistance = distance;
                        // Scaling by 200 / dpi and 200 / radius turns a drag across the drawn ball
                        // into a fixed number of degrees on any screen. For example, at 400 dpi
                        // with a radius of 100, a 10-pixel drag gives 10 / 2 × 2 = 10 degrees.
                        if(!(Screen.dpi <= 50))
                        {
                            spinDeltaX = touch.deltaPosition.x / (Screen.dpi / 200f) * (200f / tchballradius);
                            spinDeltaY = touch.deltaPosition.y / (Screen.dpi / 200f) * (200f / tchballradius);
                        }
                        else
                        {
                            spinDeltaX = touch.deltaPosition.x;
                            spinDeltaY = touch.deltaPosition.y;
                        }
                        if(spinDeltaX != 0 || spinDeltaY != 0)
                        {
                            hitpointholderrotatey -= spinDeltaX;
                            hitpointholderrotatex += spinDeltaY;
                            if(!(hitpointholderrotatex <= 70f))
                            {
                                hitpointholderrotatex = 70f;
                            }
                            if(!(hitpointholderrotatex >= -70f))
                            {
                                hitpointholderrotatex = -70f;
                            }
                            if(!(hitpointholderrotatey <= 70f))
                            {
                                hitpointholderrotatey = 70f;
                            }
                            if(!(hitpointholderrotatey >= -70f))
                            {
                                hitpointholderrotatey = -70f;
                            }
                            hitpointholder.transform.localRotation = Quaternion.Euler(hitpointholderrotatex, hitpointholderrotatey, 0);
                        }
                    }
                }
            }
        }
        // Arrow flags move the cue ball 0.05 per frame in stage 3, half the mouse rate per unit.
        // In stage 5 they add spin at 1.5 degrees per frame, but only when usingmfi or plat is 1,
        // so touch arrows never change spin. For example, right plus up gives (1, 1) before
        // rotation.
        if(arrowleft == 1 || arrowright == 1 || arrowup == 1 || arrowdown == 1)
        {
            if(gamestage == 3)
            {
                var arrowMove = new Vector2(arrowright - arrowleft, arrowup - arrowdown);
                Vector2 rotatedMove = new Vector2();
                if(currentcamera == 1)
                {
                    rotatedMove = Quaternion.Euler(0, 0, 0 - ballfollowerswivel.transform.eulerAngles.y - manualswiveloffset) * arrowMove;
                }
                else
                {
                    rotatedMove = Quaternion.Euler(0, 0, 0 - rovingcamera.transform.eulerAngles.y) * arrowMove;
                }
                var newX = allballs[0].position.x + rotatedMove.x * 0.05f;
                var newZ = allballs[0].position.z + rotatedMove.y * 0.05f;
                if(!(newX <= maxxdisttodrop))
                {
                    newX = maxxdisttodrop;
                }
                if(!(newX >= -maxxdisttodrop))
                {
                    newX = -maxxdisttodrop;
                }
                if(!(newZ <= maxzdisttodrop))
                {
                    newZ = maxzdisttodrop;
                }
                if(!(newZ >= -maxzdisttodrop))
                {
                    newZ = -maxzdisttodrop;
                }
                if(shotisbreak == 1 || gametype != 0)
                {
                    if(!(newX <= breaklinedist))
                    {
                        newX = breaklinedist;
                    }
                    if(gametype == 3 || gametype == 2)
                    {
                        var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                        if(!(fromBreakCentre.magnitude <= breakcircledist))
                        {
                            var clamped = fromBreakCentre.normalized * breakcircledist;
                            newX = breaklinedist - clamped.x;
                            newZ = clamped.y;
                        }
                    }
                }
                allballs[0].transform.position = new Vector3(newX, allballs[0].position.y, newZ);
            }
            if(gamestage == 5)
            {
                if(usingmfi == 1 || plat == 1)
                {
                    float spinX = -arrowleft + arrowright;
                    float spinY = -arrowdown + arrowup;
                    if(spinX != 0 || spinY != 0)
                    {
                        hitpointholderrotatey -= spinX * 1.5f;
                        hitpointholderrotatex += spinY * 1.5f;
                        if(!(hitpointholderrotatex <= 70f))
                        {
                            hitpointholderrotatex = 70f;
                        }
                        if(!(hitpointholderrotatex >= -70f))
                        {
                            hitpointholderrotatex = -70f;
                        }
                        if(!(hitpointholderrotatey <= 70f))
                        {
                            hitpointholderrotatey = 70f;
                        }
                        if(!(hitpointholderrotatey >= -70f))
                        {
                            hitpointholderrotatey = -70f;
                        }
                        hitpointholder.transform.localRotation = Quaternion.Euler(hitpointholderrotatex, hitpointholderrotatey, 0);
                    }
                }
            }
        }
        // The spin markers shift 1.4 local units per degree of hit-point rotation, so y at 70
        // moves them 98 left. Their size follows the cue model's local x: at x = 10, marker 1 has
        // scale 1.0 and marker 2 has scale 1.05. The three colours fade in at staggered rates.
        if(gamestage == 5)
        {
            spinimages[2].transform.localPosition = Vector3.Lerp(spinimages[2].transform.localPosition, new Vector3(spinimagepositions[2].x - hitpointholderrotatey * 1.4f, spinimagepositions[2].y + hitpointholderrotatex * 1.4f, spinimagepositions[2].z), 0.1f);
            spinimages[1].transform.localPosition = Vector3.Lerp(spinimages[1].transform.localPosition, new Vector3(spinimagepositions[1].x - hitpointholderrotatey * 1.4f, spinimagepositions[1].y + hitpointholderrotatex * 1.4f, spinimagepositions[1].z), 0.1f);
            spinimages[1].transform.localScale = new Vector3(cuemodelholder.transform.localPosition.x * 0.15f - 0.5f, cuemodelholder.transform.localPosition.x * 0.15f - 0.5f, 1f);
            spinimages[2].transform.localScale = new Vector3(1.5f + cuemodelholder.transform.localPosition.x * 0.005f - 0.5f, 1.5f + cuemodelholder.transform.localPosition.x * 0.005f - 0.5f, 1f);
            spinimages[0].color = Color.Lerp(spinimages[0].color, spinimagecolours[0], 0.01f);
            spinimages[1].color = Color.Lerp(spinimages[1].color, spinimagecolours[1], 0.008f);
            spinimages[2].color = Color.Lerp(spinimages[2].color, spinimagecolours[2], 0.006f);
        }
        // Unlike the stick, tilt is shifted toward zero by the dead zone but not rescaled. With dz
        // 0.1, an x of 0.3 becomes 0.2 before tiltmultiplier and usereverse are applied. Readings
        // inside the dead zone give 0, which still rebuilds manualswiveltarget.
        if(usingtilt == 1)
        {
            var tiltX = Input.acceleration.x;
            if(!(tiltX <= -userdeadzone) && !(tiltX >= userdeadzone))
            {
                tiltX = 0;
            }
            else
            {
                if(!(tiltX >= -userdeadzone))
                {
                    tiltX += userdeadzone;
                }
                if(!(tiltX <= userdeadzone))
                {
                    tiltX -= userdeadzone;
                }
                if(abouttohit == 1)
                {
                    tiltX *= 0.3f;
                }
                tiltX = tiltX * tiltmultiplier * usereverse;
            }
            manualswiveloffsetmulti = 1f;
            manualswiveloffset += tiltX * usersensitivity * usereverse;
            manualswiveltarget = Quaternion.Euler(new Vector3(0, manualswiveller.transform.localRotation.y + manualswiveloffset, 0));
            // On platform 1, forward and back tilt also zooms at 0.2 per unit of processed tilt,
            // clamped to -40..10.
            if(plat == 1)
            {
                var tiltY = Input.acceleration.y;
                if(!(tiltY <= -userdeadzone) && !(tiltY >= userdeadzone))
                {
                    tiltY = 0;
                }
                else
                {
                    if(!(tiltY >= -userdeadzone))
                    {
                        tiltY += userdeadzone;
                    }
                    if(!(tiltY <= userdeadzone))
                    {
                        tiltY -= userdeadzone;
                    }
                    if(abouttohit == 1)
                    {
                        tiltY *= 0.3f;
                    }
                    tiltY = tiltY * tiltmultiplier * usereverse;
                }
                zoomlevel += tiltY * 0.2f;
                if(!(zoomlevel <= 10))
                {
                    zoomlevel = 10;
                }
                if(!(zoomlevel >= -40))
                {
                    zoomlevel = -40;
                }
                zoomvec = new Vector3(0, 0, zoomlevel);
            }
        }
        // WASD placement runs only while togglemanualrotate is 0 and in stage 3. Each key moves
        // 0.05 per frame along a direction rotated by the cue model's yaw plus manualswiveloffset,
        // and keys held together add up. Every key then goes through the same box, break-line and
        // break-circle clamps as the mouse path.
        if(togglemanualrotate == 0)
        {
            if(gamestage == 3)
            {
                if(Input.GetKey(KeyCode.W))
                {
                    var direction = Quaternion.Euler(0, 0, 0 - cuemodelholder.transform.eulerAngles.y - manualswiveloffset) * new Vector2(0, 1);
                    var newX = allballs[0].position.x + direction.x * 0.05f;
                    var newZ = allballs[0].position.z + direction.y * 0.05f;
                    if(!(newX <= maxxdisttodrop))
                    {
                        newX = maxxdisttodrop;
                    }
                    if(!(newX >= -maxxdisttodrop))
                    {
                        newX = -maxxdisttodrop;
                    }
                    if(!(newZ <= maxzdisttodrop))
                    {
                        newZ = maxzdisttodrop;
                    }
                    if(!(newZ >= -maxzdisttodrop))
                    {
                        newZ = -maxzdisttodrop;
                    }
                    if(shotisbreak == 1 || gametype != 0)
                    {
                        if(!(newX <= breaklinedist))
                        {
                            newX = breaklinedist;
                        }
                        if(gametype == 3 || gametype == 2)
                        {
                            var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                            if(!(fromBreakCentre.magnitude <= breakcircledist))
                            {
                                var clamped = fromBreakCentre.normalized * breakcircledist;
                                newX = breaklinedist - clamped.x;
                                newZ = clamped.y;
                            }
                        }
                    }
                    allballs[0].transform.position = new Vector3(newX, allballs[0].position.y, newZ);
                }
                if(Input.GetKey(KeyCode.S))
                {
                    var direction = Quaternion.Euler(0, 0, 0 - cuemodelholder.transform.eulerAngles.y - manualswiveloffset) * new Vector2(0, -1);
                    var newX = allballs[0].position.x + direction.x * 0.05f;
                    var newZ = allballs[0].position.z + direction.y * 0.05f;
                    if(!(newX <= maxxdisttodrop))
                    {
                        newX = maxxdisttodrop;
                    }
                    if(!(newX >= -maxxdisttodrop))
                    {
                        newX = -maxxdisttodrop;
                    }
                    if(!(newZ <= maxzdisttodrop))
                    {
                        newZ = maxzdisttodrop;
                    }
                    if(!(newZ >= -maxzdisttodrop))
                    {
                        newZ = -maxzdisttodrop;
                    }
                    if(shotisbreak == 1 || gametype != 0)
                    {
                        if(!(newX <= breaklinedist))
                        {
                            newX = breaklinedist;
                        }
                        if(gametype == 3 || gametype == 2)
                        {
                            var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                            if(!(fromBreakCentre.magnitude <= breakcircledist))
                            {
                                var clamped = fromBreakCentre.normalized * breakcircledist;
                                newX = breaklinedist - clamped.x;
                                newZ = clamped.y;
                            }
                        }
                    }
                    allballs[0].transform.position = new Vector3(newX, allballs[0].position.y, newZ);
                }
                if(Input.GetKey(KeyCode.A))
                {
                    var direction = Quaternion.Euler(0, 0, 0 - cuemodelholder.transform.eulerAngles.y - manualswiveloffset) * new Vector2(-1, 0);
                    var newX = allballs[0].position.x + direction.x * 0.05f;
                    var newZ = allballs[0].position.z + direction.y * 0.05f;
                    if(!(newX <= maxxdisttodrop))
                    {
                        newX = maxxdisttodrop;
                    }
                    if(!(newX >= -maxxdisttodrop))
                    {
                        newX = -maxxdisttodrop;
                    }
                    if(!(newZ <= maxzdisttodrop))
                    {
                        newZ = maxzdisttodrop;
                    }
                    if(!(newZ >= -maxzdisttodrop))
                    {
                        newZ = -maxzdisttodrop;
                    }
                    if(shotisbreak == 1 || gametype != 0)
                    {
                        if(!(newX <= breaklinedist))
                        {
                            newX = breaklinedist;
                        }
                        if(gametype == 3 || gametype == 2)
                        {
                            var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                            if(!(fromBreakCentre.magnitude <= breakcircledist))
                            {
                                var clamped = fromBreakCentre.normalized * breakcircledist;
                                newX = breaklinedist - clamped.x;
                                newZ = clamped.y;
                            }
                        }
                    }
                    allballs[0].transform.position = new Vector3(newX, allballs[0].position.y, newZ);
                }
                if(Input.GetKey(KeyCode.D))
                {
                    var direction = Quaternion.Euler(0, 0, 0 - cuemodelholder.transform.eulerAngles.y - manualswiveloffset) * new Vector2(1, 0);
                    var newX = allballs[0].position.x + direction.x * 0.05f;
                    var newZ = allballs[0].position.z + direction.y * 0.05f;
                    if(!(newX <= maxxdisttodrop))
                    {
                        newX = maxxdisttodrop;
                    }
                    if(!(newX >= -maxxdisttodrop))
                    {
                        newX = -maxxdisttodrop;
                    }
                    if(!(newZ <= maxzdisttodrop))
                    {
                        newZ = maxzdisttodrop;
                    }
                    if(!(newZ >= -maxzdisttodrop))
                    {
                        newZ = -maxzdisttodrop;
                    }
                    if(shotisbreak == 1 || gametype != 0)
                    {
                        if(!(newX <= breaklinedist))
                        {
                            newX = breaklinedist;
                        }
                        if(gametype == 3 || gametype == 2)
                        {
                            var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                            if(!(fromBreakCentre.magnitude <= breakcircledist))
                            {
                                var clamped = fromBreakCentre.normalized * breakcircledist;
                                newX = breaklinedist - clamped.x;
                                newZ = clamped.y;
                            }
                        }
                    }
                    allballs[0].transform.position = new Vector3(newX, allballs[0].position.y, newZ);
                }
                if(Input.GetKey(KeyCode.Q))
                {
                    var direction = Quaternion.Euler(0, 0, 0 - cuemodelholder.transform.eulerAngles.y - manualswiveloffset) * new Vector2(0, 0);
                    var newX = allballs[0].position.x + direction.x * 0.05f;
                    var newZ = allballs[0].position.z + direction.y * 0.05f;
                    if(!(newX <= maxxdisttodrop))
                    {
                        newX = maxxdisttodrop;
                    }
                    if(!(newX >= -maxxdisttodrop))
                    {
                        newX = -maxxdisttodrop;
                    }
                    if(!(newZ <= maxzdisttodrop))
                    {
                        newZ = maxzdisttodrop;
                    }
                    if(!(newZ >= -maxzdisttodrop))
                    {
                        newZ = -maxzdisttodrop;
                    }
                    if(shotisbreak == 1 || gametype != 0)
                    {
                        if(!(newX <= breaklinedist))
                        {
                            newX = breaklinedist;
                        }
                        if(gametype == 3 || gametype == 2)
                        {
                            var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                            if(!(fromBreakCentre.magnitude <= breakcircledist))
                            {
                                var clamped = fromBreakCentre.normalized * breakcircledist;
                                newX = breaklinedist - clamped.x;
                                newZ = clamped.y;
                            }
                        }
                    }
                    allballs[0].transform.position = new Vector3(newX, allballs[0].position.y, newZ);
                }
                if(Input.GetKey(KeyCode.E))
                {
                    var direction = Quaternion.Euler(0, 0, 0 - cuemodelholder.transform.eulerAngles.y - manualswiveloffset) * new Vector2(0, 0);
                    var newX = allballs[0].position.x + direction.x * 0.05f;
                    var newZ = allballs[0].position.z + direction.y * 0.05f;
                    if(!(newX <= maxxdisttodrop))
                    {
                        newX = maxxdisttodrop;
                    }
                    if(!(newX >= -maxxdisttodrop))
                    {
                        newX = -maxxdisttodrop;
                    }
                    if(!(newZ <= maxzdisttodrop))
                    {
                        newZ = maxzdisttodrop;
                    }
                    if(!(newZ >= -maxzdisttodrop))
                    {
                        newZ = -maxzdisttodrop;
                    }
                    if(shotisbreak == 1 || gametype != 0)
                    {
                        if(!(newX <= breaklinedist))
                        {
                            newX = breaklinedist;
                        }
                        if(gametype == 3 || gametype == 2)
                        {
                            var fromBreakCentre = new Vector2(breaklinedist - newX, newZ);
                            if(!(fromBreakCentre.magnitude <= breakcircledist))
                            {
                                var clamped = fromBreakCentre.normalized * breakcircledist;
                                newX = breaklinedist - clamped.x;
                                newZ = clamped.y;
                            }
                        }
                    }
                    allballs[0].transform.position = new Vector3(newX, allballs[0].position.y, newZ);
                }
            }
        }
        // The aim guide is drawn only while isshowingline is 1 in stage 5. line1matmove scrolls
        // 0.02 per frame and wraps back by 1 below -1 (for example, -1.01 becomes -0.01), so the
        // dashes move endlessly. The second line scrolls four times as fast.
        if(isshowingline == 1 && gamestage == 5)
        {
            linecolor1 = Color.Lerp(linecolor1, line1color1, 0.05f);
            linecolor2 = Color.Lerp(linecolor2, line1color2, 0.05f);
            lineholder1.GetComponent<LineRenderer>().SetColors(linecolor1, linecolor2);
            clearball1.GetComponent<Renderer>().enabled = true;
            lineholder2.GetComponent<Renderer>().enabled = true;
            clearball2.GetComponent<Renderer>().enabled = true;
            lineholder1.GetComponent<Renderer>().enabled = true;
            clearballmaterial.color = Color.Lerp(clearballmaterial.color, cbfirstcolour, 0.025f);
            line1matmove -= 0.02f;
            if(!(line1matmove >= -1f))
            {
                line1matmove++;
            }
            line1material.mainTextureOffset = new Vector2(line1matmove, 0);
            line2material.mainTextureOffset = new Vector2(line1matmove * 4f, 0);
            var legalBallsChanged = 0;
            var hit = new RaycastHit();
            // A sphere of radius 0.22 is swept from the cue ball along the aim direction, up to
            // 400 units, against lineLayerMask. A collider whose tag parses as 1 to 24 is treated
            // as that index in allballs. A tag that does not parse falls through to the layer
            // test. A numeric tag outside that range draws nothing new this frame.
            if(Physics.SphereCast(allballs[0].transform.position, 0.22f, manualswiveller.transform.forward, out hit, 400, lineLayerMask))
            {
                var ballNumber = default(int);
                if(int.TryParse(hit.collider.tag, out ballNumber))
                {
                    if(ballNumber > 0 && ballNumber < 25)
                    {
                        // In gametype 3, when the next shot is not a red, aiming at a ball
                        // numbered above 15 makes it the chosen colour. SetupLegalBalls then runs
                        // once, after the raycast, and only when the choice actually changed.
                        if(gametype == 3 && nextshotisred == 0 && ballNumber > 15 && chosencolour != ballNumber)
                        {
                            chosencolour = ballNumber;
                            legalBallsChanged = 1;
                        }
                        // The ghost ball is placed by extending from the object ball's centre
                        // through the contact point to 2.1 times that distance. For example, an
                        // object at x 10 with contact at x 9.9 gives 10 - 0.1 × 2.1 = 9.79. Its
                        // height is copied from the cue ball so it sits on the table.
                        var ghostX = allballs[ballNumber].transform.position.x - (allballs[ballNumber].transform.position.x - hit.point.x) * 2.1f;
                        var ghostZ = allballs[ballNumber].transform.position.z - (allballs[ballNumber].transform.position.z - hit.point.z) * 2.1f;
                        clearball1.transform.position = new Vector3(ghostX, allballs[0].transform.position.y, ghostZ);
                        clearball1.GetComponent<Renderer>().enabled = true;
                        lineholder1.GetComponent<LineRenderer>().SetPosition(0, allballs[0].transform.position);
                        lineholder1.GetComponent<LineRenderer>().SetPosition(1, clearball1.transform.position);
                        // Texture tiling grows with line length, 0.8 per unit, so dash spacing
                        // stays constant: a 5-unit line gets 4 repeats.
                        line1material.mainTextureScale = new Vector2(Vector3.Distance(allballs[0].transform.position, clearball1.transform.position) * 0.8f, 1f);
                        // The object ball's path runs from the ghost toward the ball's centre. Its
                        // rigidbody's SweepTest finds the first thing it would meet. Results of
                        // 0.2 or less hide the second line. The end marker eases 20% toward its
                        // target each frame to damp jitter.
                        var objectBallDirection = Vector3.Normalize(allballs[ballNumber].transform.position - clearball1.transform.position);
                        var sweepHit = new RaycastHit();
                        if(allballs[ballNumber].SweepTest(objectBallDirection, out sweepHit, 400))
                        {
                            if(!(sweepHit.distance <= 0.2f))
                            {
                                clearball2.GetComponent<Renderer>().enabled = true;
                                lineholder2.GetComponent<Renderer>().enabled = true;
                                clearball2smoothtarget = allballs[ballNumber].transform.position + objectBallDirection * sweepHit.distance;
                                clearball2.transform.position = Vector3.Lerp(clearball2.transform.position, clearball2smoothtarget, 0.2f);
                                lineholder2.GetComponent<LineRenderer>().SetPosition(0, allballs[ballNumber].transform.position);
                                lineholder2.GetComponent<LineRenderer>().SetPosition(1, clearball2.transform.position);
                                line2material.mainTextureScale = new Vector2(Vector3.Distance(allballs[ballNumber].transform.position, clearball2.transform.position) * 2.4f, 1);
                            }
                            else
                            {
                                clearball2.GetComponent<Renderer>().enabled = false;
                                lineholder2.GetComponent<Renderer>().enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    // Layers 11 and 16 are handled as cushions. SphereCast distance is how far the
                    // sphere's centre travelled, so cue position plus forward × distance is where
                    // the cue ball would touch. The approach is reflected about the hit normal and
                    // flattened to the table plane, then a second cast of radius 0.2 finds where
                    // the rebound goes.
                    var hitLayer = hit.collider.gameObject.layer;
                    if(hitLayer == 11 || hitLayer == 16)
                    {
                        clearball1.transform.position = allballs[0].transform.position + manualswiveller.transform.forward * hit.distance;
                        var approach = new Vector3(clearball1.transform.position.x - allballs[0].transform.position.x, allballs[0].transform.position.y, clearball1.transform.position.z - allballs[0].transform.position.z);
                        var reflected = Vector3.Reflect(approach, hit.normal);
                        reflected.y = 0;
                        var reflectedDirection = Vector3.Normalize(reflected);
                        var cushionHit = new RaycastHit();
                        if(Physics.SphereCast(clearball1.transform.position, 0.2f, reflectedDirection, out cushionHit, 400, lineLayerMask))
                        {
                            if(!(cushionHit.distance <= 0.2f))
                            {
                                clearball2.GetComponent<Renderer>().enabled = true;
                                lineholder2.GetComponent<Renderer>().enabled = true;
                                clearball2smoothtarget = clearball1.transform.position + reflectedDirection * cushionHit.distance;
                                clearball2.transform.position = Vector3.Lerp(clearball2.transform.position, clearball2smoothtarget, 0.2f);
                                lineholder2.GetComponent<LineRenderer>().SetPosition(0, clearball1.transform.position);
                                lineholder2.GetComponent<LineRenderer>().SetPosition(1, clearball2.transform.position);
                                line2material.mainTextureScale = new Vector2(Vector3.Distance(clearball1.transform.position, clearball2.transform.position) * 2.4f, 1);
                            }
                            else
                            {
                                clearball2.GetComponent<Renderer>().enabled = false;
                                lineholder2.GetComponent<Renderer>().enabled = false;
                            }
                        }
                        lineholder1.GetComponent<LineRenderer>().SetPosition(0, allballs[0].transform.position);
                        lineholder1.GetComponent<LineRenderer>().SetPosition(1, clearball1.transform.position);
                        line1material.mainTextureScale = new Vector2(Vector3.Distance(allballs[0].transform.position, clearball1.transform.position) * 0.8f, 1);
                    }
                }
            }
            if(legalBallsChanged == 1)
            {
                SetupLegalBalls();
            }
        }
        else
        {
            // Outside aiming, all four guide renderers are hidden every frame.
            clearball1.GetComponent<Renderer>().enabled = false;
            lineholder2.GetComponent<Renderer>().enabled = false;
            clearball2.GetComponent<Renderer>().enabled = false;
            lineholder1.GetComponent<Renderer>().enabled = false;
        }
        // standardcount counts down from 599 to 0 and then wraps to 599, a 600-frame cycle. The
        // modulo test fires 20 times per cycle, once every 30 frames.
        if(standardcount > 0)
        {
            standardcount--;
        }
        else
        {
            standardcount = 599;
        }
        if(standardcount % 30 == 0)
        {
            // Balls with a non-zero ballspotted entry are excluded from the count. ballspotted and
            // ballsmoving both need at least 25 entries.
            var ballIndex = 0;
            var movingCount = 0;
            for(; ballIndex < 25; ballIndex++)
            {
                if(ballspotted[ballIndex] == 0)
                {
                    movingCount += ballsmoving[ballIndex];
                }
            }
            // These tests read cantakeashot from the previous poll. After the table comes to rest,
            // the first poll only sets cantakeashot to 1, and the move from stage 8 to 9 with
            // checkshotresult happens on the next poll, up to 60 frames after the last ball stops.
            if(cantakeashot == 1 && ishumanshot == 1 && movingCount == 0 && gamestage == 8)
            {
                gamestage = 9;
                checkshotresult();
            }
            if(cantakeashot == 1 && ishumanshot == 1 && movingCount == 0 && gamestage == 5)
            {
                isshowingline = 1;
            }
            else
            {
                isshowingline = 0;
            }
            if(movingCount == 0)
            {
                cantakeashot = 1;
            }
            else
            {
                cantakeashot = 0;
            }
        }
    }
}
