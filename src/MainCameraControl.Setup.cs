/*
 * Reads match settings from a persistent object named "varholder" into this component, then builds
 * the opening state of a pool match: input mode, player names and ranks, pause canvases, cameras
 * and the score HUD. Start calls setupvariables first, because most later steps index HUD arrays
 * by usingvr and pick a pause canvas by currentpausecanvas, and both are set there. Ball setup,
 * the first camera change and legal-ball setup run later through Invoke, at 0.1, 1 and 2.2
 * seconds. The potted-ball strip shifts each player's row of small ball sprites and drops the
 * newest sprite into slot 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public partial class maincameracontrol : MonoBehaviour
{
	/// <summary>
	/// Copies every setting from the varholderscript on "varholder". If that object is missing,
	/// scene index 0 is loaded and none of these fields are set.
	/// </summary>
	public virtual  void setupvariables()
	{
		varholder = GameObject.Find("varholder");
		if (varholder != null)
		{
			this.balltrails = varholder.GetComponent<varholderscript>().balltrails;
			this.threefoultype = varholder.GetComponent<varholderscript>().threefoultype;
			this.breaktype = varholder.GetComponent<varholderscript>().breaktype;
			this.cushionmaterial = varholder.GetComponent<varholderscript>().cushiontex;
			// The cushion material id doubles as an index into ambientcolors, so it must be within
			// that array's length.
			RenderSettings.ambientEquatorColor = this.ambientcolors[this.cushionmaterial];
			this.topwoodmaterial = varholder.GetComponent<varholderscript>().woodtex;
			this.topmetalmaterial = varholder.GetComponent<varholderscript>().metaltex;
			this.poolcuetypes[0] = varholder.GetComponent<varholderscript>().p1cue;
			this.poolcuetypes[1] = varholder.GetComponent<varholderscript>().p2cue;
			this.poolmiddletypes[0] = varholder.GetComponent<varholderscript>().p1cuemiddle;
			this.poolmiddletypes[1] = varholder.GetComponent<varholderscript>().p2cuemiddle;
			this.gametype = varholder.GetComponent<varholderscript>().gametype;
			this.usingmfi = varholder.GetComponent<varholderscript>().usingmfi;
			this.userdeadzone = varholder.GetComponent<varholderscript>().userdeadzone;
			// Turns the stored flag into a sign factor: a setting of 1 gives -1, and any other
			// value gives 1.
			if (varholder.GetComponent<varholderscript>().usereverse == 1)
			{
				this.usereverse = -1;
			}
			else
			{
				this.usereverse = 1;
			}
			// Bloom and vignette are switched off when their setting is 0 or when VR is on.
			// Otherwise they keep the enabled state they had in the scene.
			if (varholder.GetComponent<varholderscript>().bloomtype == 0 || varholder.GetComponent<varholderscript>().usingvr == 1)
			{
				this.rovingcamera.gameObject.GetComponent<BloomOptimized>().enabled = false;
			}
			if (varholder.GetComponent<varholderscript>().vignettetype == 0 || varholder.GetComponent<varholderscript>().usingvr == 1)
			{
				this.rovingcamera.gameObject.GetComponent<VignetteAndChromaticAberration>().enabled = false;
			}
			this.playtype = varholder.GetComponent<varholderscript>().playtype;
			this.plat = varholder.GetComponent<varholderscript>().platform;
			// plat chooses the input flags and the pause canvas index. A value outside 0 to 4
			// matches no branch, so those fields keep their earlier values.
			if (this.plat == 0)
			{
				this.usemotion = 0;
				this.usingmouse = 0;
				this.usingtouch = 1;
				this.usingtilt = varholder.GetComponent<varholderscript>().usingtilt;
				this.usingvr = varholder.GetComponent<varholderscript>().usingvr;
				this.userdeadzone = varholder.GetComponent<varholderscript>().userdeadzone;
				this.usersensitivity = varholder.GetComponent<varholderscript>().usersensitivity;
				// Only platform 0 sends VR to pause canvas 3. Platforms 3 and 4 use 1 even with VR
				// on, and Start later forces it to 3 whenever usingvr is 1.
				if (this.usingvr == 0)
				{
					this.currentpausecanvas = 1;
				}
				else
				{
					this.currentpausecanvas = 3;
				}
			}
			if (this.plat == 1)
			{
				// Turns off navigation events from the EventSystem. This assumes an object named
				// "EventSystem" exists, since its component is read straight away.
				GameObject eventsystem = GameObject.Find("EventSystem");
				eventsystem.GetComponent<EventSystem>().sendNavigationEvents = false;
				this.usemotion = varholder.GetComponent<varholderscript>().usemotion;
				this.usingmouse = 0;
				this.usingtouch = 0;
				this.usingtilt = varholder.GetComponent<varholderscript>().usingtilt;
				this.usingvr = 0;
				this.userdeadzone = varholder.GetComponent<varholderscript>().userdeadzone;
				this.usersensitivity = varholder.GetComponent<varholderscript>().usersensitivity;
				this.currentpausecanvas = 0;
				this.paused = 2;
				// The tilt value read a few lines above is overridden here: usingmfi 0 forces tilt
				// on, and any other value forces it off.
				if (this.usingmfi == 0)
				{
					this.usingtilt = 1;
				}
				else
				{
					this.usingtilt = 0;
				}
			}
			if (this.plat == 2)
			{
				print("Is macOS version");
				this.usemotion = 0;
				this.usingmouse = 1;
				this.usingtouch = 0;
				this.usingtilt = 0;
				this.usingvr = 0;
				this.userdeadzone = varholder.GetComponent<varholderscript>().userdeadzone;
				this.usersensitivity = varholder.GetComponent<varholderscript>().usersensitivity;
				this.currentpausecanvas = 2;
			}
			if (this.plat == 3)
			{
				print("Is Android version");
				this.usemotion = 0;
				this.usingmouse = 0;
				this.usingtouch = 1;
				this.usingtilt = varholder.GetComponent<varholderscript>().usingtilt;
				this.usingvr = varholder.GetComponent<varholderscript>().usingvr;
				this.userdeadzone = varholder.GetComponent<varholderscript>().userdeadzone;
				this.usersensitivity = varholder.GetComponent<varholderscript>().usersensitivity;
				this.currentpausecanvas = 1;
			}
			if (this.plat == 4)
			{
				print("Is Amazon version");
				this.usemotion = 0;
				this.usingmouse = 0;
				this.usingtouch = 1;
				this.usingtilt = varholder.GetComponent<varholderscript>().usingtilt;
				this.usingvr = varholder.GetComponent<varholderscript>().usingvr;
				this.userdeadzone = varholder.GetComponent<varholderscript>().userdeadzone;
				this.usersensitivity = varholder.GetComponent<varholderscript>().usersensitivity;
				this.currentpausecanvas = 1;
			}
			// p1nextplayer is used below both as a rank number and, minus one, as an index into
			// the CPU tables.
			this.p1nextplayer = varholder.GetComponent<varholderscript>().p1nextplayer;
			this.p1nextplayerfloat = this.p1nextplayer;
			this.p1bestrun = varholder.GetComponent<varholderscript>().p1bestrun;
			this.p2bestrun = varholder.GetComponent<varholderscript>().p2bestrun;
			this.p1highestbreak = varholder.GetComponent<varholderscript>().p1highestbreak;
			this.p2highestbreak = varholder.GetComponent<varholderscript>().p2highestbreak;
			// playtype sets who is CPU: 0 is both, 1 and 3 make only player 2 a CPU, and 2 makes
			// neither. Types 0 and 1 add "-CPU" to the CPU names.
			if (this.playtype == 0)
			{
				this.p1iscpu = 1;
				this.p2iscpu = 1;
				this.faceimagebounce = 0;
				// usingvr is used as an index, 0 for the flat HUD and 1 for the VR HUD, so these
				// arrays need two entries when VR is used.
				this.faceimage[this.usingvr].gameObject.active = false;
				this.p1nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().p1name + "-CPU";
				this.p2nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().p2name + "-CPU";
				if (this.gametype == 3)
				{
					// The rank shown is p1nextplayer + 1 - ischamp. For example, 3 with ischamp 0
					// shows "#4", and with ischamp 1 shows "#3". gametype 3 shows the highest
					// break, and other types show the best run.
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nHighest Break :" + this.p1highestbreak;
					this.p2infotext[this.usingvr].text = "Local Rank : Unranked\nHighest Break :" + this.p2highestbreak;
				}
				else
				{
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nBest Run :" + this.p1bestrun;
					this.p2infotext[this.usingvr].text = "Local Rank : Unranked\nBest Run :" + this.p2bestrun;
				}
			}
			if (this.playtype == 1)
			{
				this.p1iscpu = 0;
				this.p2iscpu = 1;
				this.faceimagebounce = 0;
				this.faceimage[this.usingvr].gameObject.active = false;
				this.p1nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().p1name;
				if (this.gametype == 3)
				{
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nHighest Break :" + this.p1highestbreak;
					this.p2infotext[this.usingvr].text = "Local Rank : Unranked\nHighest Break :" + this.p2highestbreak;
				}
				else
				{
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nBest Run :" + this.p1bestrun;
					this.p2infotext[this.usingvr].text = "Local Rank : Unranked\nBest Run :" + this.p2bestrun;
				}
				this.p2nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().p2name + "-CPU";
			}
			if (this.playtype == 2)
			{
				this.p1iscpu = 0;
				this.p2iscpu = 0;
				this.faceimagebounce = 0;
				this.faceimage[this.usingvr].gameObject.active = false;
				this.p1nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().p1name;
				this.p2nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().p2name;
				if (this.gametype == 3)
				{
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nHighest Break :" + this.p1highestbreak;
					this.p2infotext[this.usingvr].text = "Local Rank : Unranked\nHighest Break :" + this.p2highestbreak;
				}
				else
				{
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nBest Run :" + this.p1bestrun;
					this.p2infotext[this.usingvr].text = "Local Rank : Unranked\nBest Run :" + this.p2bestrun;
				}
			}
			// The opponent is chosen by cpuorder[p1nextplayer - 1], so p1nextplayer must be at
			// least 1. For example, with p1nextplayer 2 and cpuorder[1] = 5, the cue type becomes
			// 9, the face is playerfaces[5] and the name is cpunames[5].
			if (this.playtype == 3)
			{
				this.p1iscpu = 0;
				this.p2iscpu = 1;
				this.faceimagebounce = 1;
				this.poolcuetypes[1] = 4 + varholder.GetComponent<varholderscript>().cpuorder[varholder.GetComponent<varholderscript>().p1nextplayer - 1];
				this.faceimage[this.usingvr].sprite = this.playerfaces[varholder.GetComponent<varholderscript>().cpuorder[varholder.GetComponent<varholderscript>().p1nextplayer - 1]];
				this.p1nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().p1name;
				this.p2nametext[this.usingvr].text = varholder.GetComponent<varholderscript>().cpunames[varholder.GetComponent<varholderscript>().cpuorder[varholder.GetComponent<varholderscript>().p1nextplayer - 1]];
				if (this.gametype == 3)
				{
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nHighest Break :" + this.p1highestbreak;
					// The opponent's rank is p1nextplayer + ischamp, one place above the player's,
					// e.g. "#3" against "#4". The CPU best values are indexed by p1nextplayer - 1
					// directly, not through cpuorder.
					this.p2infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + varholder.GetComponent<varholderscript>().ischamp) + "\nHighest Break :" + varholder.GetComponent<varholderscript>().cpubestbreaks[this.p1nextplayer - 1];
				}
				else
				{
					this.p1infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + 1 - varholder.GetComponent<varholderscript>().ischamp) + "\nBest Run :" + this.p1bestrun;
					this.p2infotext[this.usingvr].text = "Local Rank : #" + (this.p1nextplayer + varholder.GetComponent<varholderscript>().ischamp) + "\nBest Run :" + varholder.GetComponent<varholderscript>().cpubestruns[this.p1nextplayer - 1];
				}
			}
		}
		else
		{
			SceneManager.LoadScene(0, LoadSceneMode.Single);
		}
	}
	
	/// <summary>
	/// Caps the frame rate at 60, then builds the state below in order.
	/// </summary>
	public virtual  void Start()
	{
		Application.targetFrameRate = 60;
		this.setupvariables();
		// Both control layout objects start hidden.
		this.controllayout[0].active = false;
		this.controllayout[1].active = false;
		this.arrowleft = 0;
		this.arrowright = 0;
		this.arrowup = 0;
		this.arrowdown = 0;
		this.canrerack = 1;
		// Outside VR, the chosen pause canvas keeps its GameObject active with only its Canvas
		// disabled, so it can be shown later. The other flat canvases, and canvas 3, are
		// deactivated outright.
		if (this.usingvr == 0)
		{
			this.pausecanvas[3].gameObject.SetActive(false);
			if (this.currentpausecanvas != 0)
			{
				this.pausecanvas[0].gameObject.SetActive(false);
			}
			else
			{
				this.pausecanvas[0].enabled = false;
			}
			if (this.currentpausecanvas != 1)
			{
				this.pausecanvas[1].gameObject.SetActive(false);
			}
			else
			{
				this.pausecanvas[1].enabled = false;
			}
			if (this.currentpausecanvas != 2)
			{
				this.pausecanvas[2].gameObject.SetActive(false);
			}
			else
			{
				this.pausecanvas[2].enabled = false;
			}
		}
		else
		{
			// In VR, pause canvas 3 is always used. The three flat canvases and the main canvas
			// are deactivated, and canvas 3 starts with its Canvas disabled.
			this.currentpausecanvas = 3;
			this.pausecanvas[0].gameObject.SetActive(false);
			this.pausecanvas[1].gameObject.SetActive(false);
			this.pausecanvas[2].gameObject.SetActive(false);
			this.maincanvas.gameObject.SetActive(false);
			this.pausecanvas[3].enabled = false;
		}
		this.nextcamera = 1;
		this.p1fouls = 0;
		this.p2fouls = 0;
		this.jumpmode = 0;
		this.abouttohit = 0;
		this.currentcamera = 1;
		this.camsmoother = 0.05f;
		this.camsmoothercount = 0;
		this.arrowholder.gameObject.active = false;
		this.arrowdropholder.gameObject.active = false;
		// Keeps the original positions and colours of the three spin images before they are made
		// transparent.
		this.spinimagepositions[0] = this.spinimages[0].transform.localPosition;
		this.spinimagepositions[1] = this.spinimages[1].transform.localPosition;
		this.spinimagepositions[2] = this.spinimages[2].transform.localPosition;
		this.spinimagecolours[0] = this.spinimages[0].color;
		this.spinimagecolours[1] = this.spinimages[1].color;
		this.spinimagecolours[2] = this.spinimages[2].color;
		this.spinimages[0].color = Color.clear;
		this.spinimages[1].color = Color.clear;
		this.spinimages[2].color = Color.clear;
		this.p1breakcurrentcolor = this.p1scoretext[this.usingvr].color;
		this.p2breakcurrentcolor = this.p2scoretext[this.usingvr].color;
		this.p1scorecurrentcolor = this.p1scoretext[this.usingvr].color;
		this.p2scorecurrentcolor = this.p1scoretext[this.usingvr].color;
		this.p1smallballfirstscale = this.p1smallballimages[0].transform.localScale;
		this.p1ballfirstscale = this.p1ballimage[this.usingvr].transform.localScale;
		this.p1scorefirstscale = this.p1scoretext[this.usingvr].transform.localScale;
		// Each holder's rest x is stored as its target. The panel itself is then moved 8000 units
		// off to the side: player 1 to the left and player 2 to the right.
		this.p1holderfirstx = this.p1holder[this.usingvr].transform.localPosition.x;
		this.p1holdertargetx = this.p1holderfirstx;
		this.p2holderfirstx = this.p2holder[this.usingvr].transform.localPosition.x;
		this.p2holdertargetx = this.p2holderfirstx;
		this.p1holder[this.usingvr].transform.localPosition = new Vector3(this.p1holder[this.usingvr].transform.localPosition.x - 8000, this.p1holder[this.usingvr].transform.localPosition.y, this.p1holder[this.usingvr].transform.localPosition.z);
		this.p2holder[this.usingvr].transform.localPosition = new Vector3(this.p2holder[this.usingvr].transform.localPosition.x + 8000, this.p2holder[this.usingvr].transform.localPosition.y, this.p2holder[this.usingvr].transform.localPosition.z);
		this.enternormalmode();
		// Only gametype 0 and 3 show numeric scores. Other types show a single space.
		if (this.gametype == 0 || this.gametype == 3)
		{
			this.p1scoretext[this.usingvr].text = string.Empty + this.p1score;
			this.p2scoretext[this.usingvr].text = string.Empty + this.p2score;
		}
		else
		{
			this.p1scoretext[this.usingvr].text = " ";
			this.p2scoretext[this.usingvr].text = " ";
		}
		this.potpercenttext.text = " ";
		this.p1breaktext[this.usingvr].text = " ";
		this.p2breaktext[this.usingvr].text = " ";
		this.manualswiveloffsetmulti = 1;
		// Casting a float in the range 0 to 1.99 truncates it to 0 or 1. Values below 1 pick
		// player 1 and the rest pick player 2, so player 2 starts slightly less than half the
		// time.
		this.currentplayer = (int)UnityEngine.Random.Range(0, 1.99f);
		// The starting player's CPU flag sets iscpushot, and that player's holder target goes to
		// its rest x. The other holder's target is pushed 8000 further out and the holder is
		// deactivated.
		if (this.currentplayer == 0)
		{
			if (this.p1iscpu == 0)
			{
				this.iscpushot = 0;
			}
			else
			{
				this.iscpushot = 1;
			}
			this.p1holdertargetx = this.p1holderfirstx;
			this.p2holdertargetx = this.p2holderfirstx + 8000;
			this.p2holder[this.usingvr].gameObject.active = false;
			this.p1holder[this.usingvr].gameObject.active = true;
		}
		else
		{
			if (this.p2iscpu == 0)
			{
				this.iscpushot = 0;
			}
			else
			{
				this.iscpushot = 1;
			}
			this.p2holdertargetx = this.p2holderfirstx;
			this.p1holdertargetx = this.p1holderfirstx - 8000;
			this.p1holder[this.usingvr].gameObject.active = false;
			this.p2holder[this.usingvr].gameObject.active = true;
		}
		// VR renders through thiscamera and the VR camera. The flat view renders through
		// rovingcamera.
		if (this.usingvr == 1)
		{
			this.thiscamera.enabled = true;
			this.rovingcamera.enabled = false;
			this.vrcam.gameObject.active = true;
		}
		else
		{
			this.thiscamera.enabled = false;
			this.rovingcamera.enabled = true;
		}
		this.p1freeshots = 0;
		this.p2freeshots = 0;
		this.gameiswon = 0;
		this.firstballpotted = 0;
		this.nextshotisred = 1;
		this.shotisbreak = 1;
		this.chosencolour = 0;
		this.gamestage = 0;
		this.gamestagetimer = 0;
		this.cpuplayer = -1;
		this.cueballscratched = 0;
		this.togglemanualrotate = 0;
		this.viewcanswivel = 1;
		this.viewcantouchswivel = 0;
		this.ishumanshot = 1;
		this.isshowingline = 0;
		this.zoomlevel = 0;
		// VR starts at zoom level 10 and the flat view at 0. The level is stored as the z value of
		// zoomvec.
		if (this.usingvr == 1)
		{
			this.zoomlevel = 10;
		}
		this.zoomvec = new Vector3(0, 0, this.zoomlevel);
		this.manualswiveloffset = 0;
		this.manualswiveltarget = this.manualswiveller.transform.localRotation;
		this.standardcount = 600;
		// No shot can be taken yet. The delayed calls below finish the setup: balls at 0.1 s, the
		// camera change at 1 s and legal balls at 2.2 s.
		this.cantakeashot = 0;
		this.Invoke("setupballs", 0.1f);
		this.Invoke("SetupLegalBalls", 2.2f);
		if (this.usingvr == 0)
		{
			this.Invoke("initialcamerachange", 1);
		}
		else
		{
			this.Invoke("initialvrcamerachange", 1);
		}
		// Hides jump buttons 0 to 9, so jumpbuttons needs at least ten entries. It also hides the
		// first spin image.
		this.jumpbuttons[0].gameObject.active = false;
		this.jumpbuttons[1].gameObject.active = false;
		this.jumpbuttons[2].gameObject.active = false;
		this.jumpbuttons[3].gameObject.active = false;
		this.jumpbuttons[4].gameObject.active = false;
		this.spinimages[0].gameObject.active = false;
		this.jumpbuttons[5].gameObject.active = false;
		this.jumpbuttons[6].gameObject.active = false;
		this.jumpbuttons[7].gameObject.active = false;
		this.jumpbuttons[8].gameObject.active = false;
		this.jumpbuttons[9].gameObject.active = false;
		this.changecues();
	}
	
	/// <summary>
	/// Runs one second after Start in VR. It points the active pause canvas at the VR canvas's
	/// camera and hides the main canvas.
	/// </summary>
	public virtual  void initialvrcamerachange()
	{
		this.pausecanvas[this.currentpausecanvas].worldCamera = this.mainvrcanvas.worldCamera;
		this.maincanvas.enabled = false;
	}
	
	/// <summary>
	/// Measures spinimages[0] in screen pixels to set the touch ball centre and radius. Unity
	/// returns world corners in the order bottom-left, top-left, top-right, bottom-right, so
	/// corners 1 and 3 are opposite ends of a diagonal.
	/// </summary>
	public virtual  void initialcamerachange()
	{
		this.spinimages[0].rectTransform.GetWorldCorners(this.corners);
		Vector2 a = default(Vector2);
		Vector2 b = default(Vector2);
		// Screen space overlay canvases need a null camera for this conversion. The other render
		// modes use the canvas's world camera.
		if (this.maincanvas.renderMode == RenderMode.ScreenSpaceCamera || this.maincanvas.renderMode == RenderMode.WorldSpace)
		{
			a = RectTransformUtility.WorldToScreenPoint(this.maincanvas.worldCamera, this.corners[1]);
			b = RectTransformUtility.WorldToScreenPoint(this.maincanvas.worldCamera, this.corners[3]);
		}
		else
		{
			a = RectTransformUtility.WorldToScreenPoint(null, this.corners[1]);
			b = RectTransformUtility.WorldToScreenPoint(null, this.corners[3]);
		}
		// The centre is the midpoint of the diagonal, and the radius is half the width. For
		// example, with a.x = 100 and b.x = 300 the first result is -100, so it is recomputed as
		// 100, and the centre x is 200.
		this.tchballcentre = (a + b) / 2;
		this.tchballradius = (a.x - b.x) * 0.5f;
		if ((this.tchballradius >= 0) == false)
		{
			this.tchballradius = (b.x - a.x) * 0.5f;
		}
		// Switches to the roving camera and makes it the camera for both the main canvas and the
		// active pause canvas. It also resets the camera smoothing values.
		this.mainvrcanvas.enabled = false;
		this.currentcamera = 1;
		this.thiscamera.enabled = false;
		this.rovingcamera.enabled = true;
		this.maincanvas.worldCamera = this.rovingcamera;
		this.pausecanvas[this.currentpausecanvas].worldCamera = this.rovingcamera;
		this.camsmoother = 0.05f;
		this.camsmoothercount = 0;
	}
	
	/// <summary>
	/// Sets every slot of both rows to ballimages[20]. The player 2 array must be at least as long
	/// as the player 1 array.
	/// </summary>
	public virtual  void clearsmallballs()
	{
		for (int index = 0; index < this.p1smallballimages.Length; index++)
		{
			this.p1smallballimages[index].overrideSprite = this.ballimages[20];
			this.p2smallballimages[index].overrideSprite = this.ballimages[20];
		}
	}
	
	/// <summary>
	/// Ball numbers of 0 or below are ignored completely. Any positive number counts toward
	/// totalpotted, even when no sprite is mapped for it.
	/// </summary>
	public virtual  void addsmallball(int bnum)
	{
		if (bnum > 0)
		{
			this.totalpotted++;
			// endindex runs from 7 down to 1 when there are eight slots, and each slot copies the
			// one before it. Going from the end moves every entry right by one without overwriting
			// a sprite before it is copied, and the sprite in slot 7 drops off.
			for (int index = 1; index < this.p1smallballimages.Length; index++)
			{
				int endindex = 8 - index;
				if (this.currentplayer == 0)
				{
					this.p1smallballimages[endindex].overrideSprite = this.p1smallballimages[endindex - 1].overrideSprite;
					this.p1smallballimages[0].transform.localScale = this.p1smallballtargetscale;
				}
				else
				{
					this.p2smallballimages[endindex].overrideSprite = this.p2smallballimages[endindex - 1].overrideSprite;
					this.p2smallballimages[0].transform.localScale = this.p1smallballtargetscale;
				}
			}
			// 50 means no sprite for this game type and ball. In that case slot 0 keeps its
			// previous sprite.
			int spriteindex = 50;
			// In gametype 0, balls 1 to 9 map to sprites 7 to 15, so ball 9 maps to sprite 15.
			if (this.gametype == 0 && bnum > 0 && bnum < 10)
			{
				spriteindex = bnum + 6;
			}
			// In gametype 1, balls 1 to 9 map to sprites 7 to 15, and balls 10 to 15 map to
			// sprites 21 to 26. For example, ball 12 maps to sprite 23.
			if (this.gametype == 1 && bnum > 0 && bnum < 16)
			{
				if (bnum < 10)
				{
					spriteindex = bnum + 6;
				}
				else
				{
					spriteindex = bnum + 11;
				}
			}
			// In gametype 2, balls below 8 use sprite 0, balls above 8 use sprite 1, and ball 8
			// itself uses sprite 14.
			if (this.gametype == 2 && bnum > 0 && bnum < 16)
			{
				spriteindex = 14;
				if (bnum < 8)
				{
					spriteindex = 0;
				}
				if (bnum > 8)
				{
					spriteindex = 1;
				}
			}
			// In gametype 3, balls 1 to 15 share sprite 0, and balls 16 to 21 map to sprites 1 to
			// 6. For example, ball 18 maps to sprite 3.
			if (this.gametype == 3 && bnum > 0 && bnum < 22)
			{
				if (bnum < 16)
				{
					spriteindex = 0;
				}
				else
				{
					spriteindex = bnum - 15;
				}
			}
			// The new sprite goes into slot 0 of the current player's row. That slot's scale is
			// set to p1smallballtargetscale for both players.
			if (spriteindex < 50)
			{
				if (this.currentplayer == 0)
				{
					this.p1smallballimages[0].overrideSprite = this.ballimages[spriteindex];
					this.p1smallballimages[0].transform.localScale = this.p1smallballtargetscale;
				}
				else
				{
					this.p2smallballimages[0].overrideSprite = this.ballimages[spriteindex];
					this.p2smallballimages[0].transform.localScale = this.p1smallballtargetscale;
				}
			}
		}
	}
}
