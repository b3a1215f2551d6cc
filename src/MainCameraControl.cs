/*
 * Holds the Inspector-wired state of a cue-sports table scene: players, scores, balls, cue parts,
 * cameras, input settings and UI elements, plus a few handlers that act on that state. The
 * handlers read the shared gametype and currentplayer to pick behaviour, and use usingvr as the
 * index into the per-player image arrays. Setballcolour shows the current player's ball-group
 * sprite. The three mode methods switch the cue's jump mode. liftcueball resets the cue ball and
 * sets gamestage to 1. changechosencolour reassigns ball groups or steps the chosen colour, then
 * calls SetupLegalBalls.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public partial class maincameracontrol : MonoBehaviour {

/// <summary>
/// Unity serializes public fields, so a value set in the Inspector or saved in the scene replaces
/// the initializer written here when the object loads.
/// </summary>
public int playtype = 0;
public int p1highestbreak = 0;
public int p2highestbreak = 0;
public int p1bestrun = 0;
public int p2bestrun = 0;
public int cueawarded = 0;
public int ischamp = 0;

public int pausetimer = 0;
public int paused = 0;
public int reracktimer = 0;
public int totalpotted = 0;
public int plat = 0;
public int faceimagebounce =0;
public int balltrails = 0;
public int p1nextplayer = 0;
public float p1nextplayerfloat = 0;


public Sprite[] playerfaces;
public Image[] faceimage;
public Image[] centreholder;

public GameObject[] controllayout;

public GameObject varholder;

public int frameisforfeit = 0;

public Color[] ambientcolors;

public int autocam = 0;
public int threefoultype = 0;
public int canrerack = 0;
public Button rerackbutton;

public int breaktype = 0;
public Text[] framestext;

public Toggle[] usemotiontoggle;
public Toggle[] usetilttoggle;
public Toggle[] usereversetoggle;
public Slider[] sensitivityslider;
public Slider[] deadzoneslider;

public int usemotion = 0;
public float usereverse = 1;
public float usersensitivity = 1;
public float userdeadzone = 0.2f;

public GameObject[] pausefirstobject;
public Canvas[] pausecanvas;
public int currentpausecanvas = 0;

public int arrowleft = 0;
public int arrowright = 0;
public int arrowdown = 0;
public int arrowup = 0;
public Image arrowholder;
public Image arrowdropholder;

public Color[] cambackcolours;
public int nextcamera =0;
public GameObject vrcam;
public int usingmfi =0;
public int usingvr =0;
public int usingmouse =0;
public int usingtouch =0;
public int usingtilt =0;
public float tiltdeadzone = 0.2f;
public float tiltmultiplier = 1.2f;
public float tiltreverse = 1;

public Vector2 tchballcentre;
public float tchballradius;




/// <summary>
/// The array starts as four zero vectors unless the serialized scene data supplies other values.
/// </summary>
public Vector3[] corners = new Vector3[4];

public int viewcanswivel =0;
public int viewcantouchswivel =0;

public Image foulbanner;
public Vector3 foulbannerfirstpos;
public Vector3 foulbannertargetpos;
public Text[] foultext;

public Renderer[] poolshafts;
public Material[] poolshaftmaterials;
public Renderer[] poolmiddles;
public Material[] poolmiddlematerials;
public Renderer[] pooltips;
public Material[] pooltipmaterials;
public int[] poolcuetypes;
public int[] poolmiddletypes;

public int[] fireworksareon;
public ParticleSystem[] newfireworks;

public int wonthisframe = 0;
public int p1frames = 0;
public int p2frames =0 ;


public GameObject triangle1;
public GameObject triangle2;
public GameObject spot1;
public GameObject spot2;



public Renderer tableshadow;
public Material tableshadowsnooker;
public Material tableshadowpool;


public Material clearballmaterial;
public Color cbfirstcolour;
public Color cbsecondcolour;

public Transform rovingcameratarget;
public Canvas maincanvas;
public Canvas mainvrcanvas;
public int currentcamera = 0;

public Color line1color1;
public Color line1color2;

public float camsmoother =0;
public int camsmoothercount=0;
public Vector3 clearball2smoothtarget;

public Camera rovingcamera;
public Camera thiscamera;
public Transform[] camerapositions;

public int p1iscpu = 0;
public int p2iscpu = 0;

public AudioSource cuehitsound;
public Transform[] pocketfireworks;
public Transform thepocketfireworksprefab;

public int theone = 0;

public int abouttohit =0;
public Image[] spinimages;
public Vector3[] spinimagepositions;
public Color[] spinimagecolours;


public Button[] jumpbuttons;
public Text[] jumpbuttontexts;

/// <summary>
/// This flag and ballcanbelifted gate changechosencolour and liftcueball. Any value above zero
/// allows the action, and zero or below makes the method do nothing.
/// </summary>
public int ballcanbechanged = 1;
public int ballcanbelifted = 1;

/// <summary>
/// Takes the values 0, 1 and 2, set by enternormalmode, enterjumpmode and entermassemode.
/// </summary>
public int jumpmode = 0;

public GameObject jumpcuemodelholder;



public Material line1material;
public Material line2material;
public float line1matmove = 0;

public Image[] p1smallballimages;
public Image[] p2smallballimages;
public int p1smallballpos = 0;
public int p2smallballpos = 0;

public Color p1scoretargetcolor;
public Color p1scorecurrentcolor;
public Color p2scoretargetcolor;
public Color p2scorecurrentcolor;
public Color p1breaktargetcolor;
public Color p1breakcurrentcolor;
public Color p2breaktargetcolor;
public Color p2breakcurrentcolor;

public int playerisonblack = 0;

public int p1fouls = 0;
public int p2fouls = 0;
public int p1freeshots = 0;
public int p2freeshots = 0;


public GameObject aimsphere;


public float shotsattempted = 0;
public float shotspotted = 0;

public float powerdistancemulti = 5;


public Image[] p1holder;
public Image[] p2holder;

public Image[] p1ballimage;
public Image[] p2ballimage;

public Sprite[] ballimages;

public float p1holderfirstx;
public float p2holderfirstx;
public float p1holdertargetx = -15;
public float p2holdertargetx = 1500;

public Vector3 p1smallballfirstscale;
public Vector3 p1smallballtargetscale;

public Vector3 p1ballfirstscale;
public Vector3 p1balltargetscale;

public Vector3 p1scorefirstscale;
public Vector3 p1scoretargetscale;

public Text[] p1nametext;
public Text[] p2nametext;

public Text[] p1infotext;
public Text[] p2infotext;

public Text[] p1breaktext;
public Text[] p2breaktext;
public Text[] p1scoretext;
public Text[] p2scoretext;
public Text breaktext;
public Text potpercenttext;

public int p1score = 0;
public int p2score = 0;
public int breakscore = 0;
public int runscore = 0;

public float potpercent = 0;

public Transform[] pockettargets;
public float packdistx=0;
public float packdisty=0;

public float randomspace =0;
public float randomspacex =0;
public float randomspacez =0;
public Transform ballprefab;

public GameObject ballfollower;
public GameObject ballfollowerslower;
public GameObject ballfollowerswivel;
public GameObject cpuballfollowerswivel;
public GameObject manualswiveller;
public float manualswiveloffset = 0;
public Quaternion manualswiveltarget;

public GameObject camholder;
public GameObject camsecondholder;

public GameObject cuecollider;


public Transform ballprefabtemp;
public Rigidbody ballrbtemp;
public Transform balltftemp;
public int[] ballsmoving;
public int[] ballspotted;
public int[] oldballspotted;
public int[] legalballstohit;
public int[] legalballstopot;

public float[] ballpointvalue;
public int[] replacecolours;

public int ishitfoul = 0;
public int ispotfoul = 0;
public int haschosenballtype = 0;
/// <summary>
/// In gametypes 1 and 2, changechosencolour sets these two so that they are always 0 and 1 in some
/// order, following the current player's choice.
/// </summary>
public int p1balltype = 0;
public int p2balltype = 0;
public int currentballtype = 0;
public int nextshotisred = 0;
public int numberofredsleft = 15;
public int chosencolour = 0;

public Rigidbody[] allballs;
public int gamestage;
public int firstballhit;
public int cushionshit;
public int gametype;
public int standardcount;
public int totalnumberofballs;
public int nowinfocus;
public int cantakeashot;
public float zoomlevel;
public Vector3 zoomvec;
public int ishumanshot;
public int isshowingline;
public Color linecolor1;
public Color linecolor2;
public GameObject clearball1;
public GameObject clearball1pos;
public GameObject lineholder1;
public GameObject lineholder2;
public GameObject clearball2;
public LayerMask lineLayerMask;
public LayerMask ballLayerMask;
public GameObject statictarget;
public int togglemanualrotate;
public int gamestagetimer;
public int cpuplayer;
public int currentplayer;
public int cueballscratched;
public float maxxdisttodrop;
public float maxzdisttodrop;
public float safedisttodrop;
public GameObject cpuhitpointholder;
public GameObject cpuhitpoint;
public GameObject hitpointholder;
public GameObject hitpoint;
public float hitpointholderrotatex;
public float hitpointholderrotatey;
public float spinmultiplier;
public int shotisbreak;
public float breaklinedist;
public float breakcircledist;
public int currentshotpoints;
public int currentfoulpoints;
public int changecurrentplayer;
public int gameiswon;
public int firstballpotted;
public Renderer[] rendcushions;
public Material[] rendcushionmaterials;
public int cushionmaterial;
public Renderer[] rendslate;
public Material[] rendslatematerials;
public Renderer[] topwood;
public Material[] topwoodmaterials;
public int topwoodmaterial;
public Renderer[] topmetal;
public Material[] topmetalmaterials;
public int topmetalmaterial;
public GameObject cpucuemodelholder;
public GameObject cpuhittarget;
public GameObject cuemodelholder;
public GameObject hittarget;
public float manualswiveloffsetmulti;
public GameObject disposable;
public GameObject cpushottarget;
public int iscpushot;
public float maxxdistfordouble;
public float maxzdistfordouble;

/// <summary>
/// Sets the current player's ball image to the sprite for col, chosen by gametype. p1ballimage is
/// used when currentplayer is 0 and p2ballimage otherwise, in both cases at index usingvr. A col
/// with no mapping leaves the old sprite in place, but the image is still rescaled. A gametype
/// outside 0 to 3 changes nothing.
/// </summary>
public virtual void Setballcolour(int col) {


// Gametypes 1 and 2 map only col values 7, 8, 9 and 10. They share sprite 14 for col 8 and differ
// for the other three values.
if (gametype == 1) {
if (currentplayer == 0 ) {
if (col ==7) p1ballimage[usingvr].overrideSprite = ballimages[19]; 
if (col ==8) p1ballimage[usingvr].overrideSprite = ballimages[14];
if (col ==10) p1ballimage[usingvr].overrideSprite = ballimages[17];
if (col ==9) p1ballimage[usingvr].overrideSprite = ballimages[16];
// Both players' images take p1balltargetscale. The same holds in every gametype branch below.
p1ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
} else {
if (col ==7) p2ballimage[usingvr].overrideSprite = ballimages[19]; 
if (col ==8) p2ballimage[usingvr].overrideSprite = ballimages[14];
if (col ==10) p2ballimage[usingvr].overrideSprite = ballimages[17];
if (col ==9) p2ballimage[usingvr].overrideSprite = ballimages[16];
p2ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
}
}




if (gametype == 2) {
if (currentplayer == 0 ) {
if (col ==7) p1ballimage[usingvr].overrideSprite = ballimages[18]; 
if (col ==8) p1ballimage[usingvr].overrideSprite = ballimages[14];
if (col ==10) p1ballimage[usingvr].overrideSprite = ballimages[1];
if (col ==9) p1ballimage[usingvr].overrideSprite = ballimages[0];
p1ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
} else {
if (col ==7) p2ballimage[usingvr].overrideSprite = ballimages[18]; 
if (col ==8) p2ballimage[usingvr].overrideSprite = ballimages[14];
if (col ==10) p2ballimage[usingvr].overrideSprite = ballimages[1];
if (col ==9) p2ballimage[usingvr].overrideSprite = ballimages[0];
p2ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
}
}




// In gametype 0, a col below 10 is offset by 6. For example, col 3 shows ballimages[9], while col
// 10 or above leaves the sprite unchanged. A negative col below -6 would give a negative index.
if (gametype == 0) {
if (currentplayer == 0 ) {
if (col <10) p1ballimage[usingvr].overrideSprite = ballimages[col+6]; 
p1ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
} else {
if (col <10) p2ballimage[usingvr].overrideSprite = ballimages[col+6]; 
p2ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
}
}

// In gametype 3, any col below 16 shows ballimages[0], and from 16 up the index is col minus 15.
// For example, col 16 gives sprite 1 and col 21 gives sprite 6, matching the 16 to 21 range that
// changechosencolour cycles through.
if (gametype == 3) {
if (currentplayer == 0 ) {
if (col <16) p1ballimage[usingvr].overrideSprite = ballimages[0]; else p1ballimage[usingvr].overrideSprite = ballimages[col-15];
p1ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
} else {
if (col <16) p2ballimage[usingvr].overrideSprite = ballimages[0]; else p2ballimage[usingvr].overrideSprite = ballimages[col-15];
p2ballimage[usingvr].rectTransform.localScale = p1balltargetscale;
}
}


}

/// <summary>
/// Each mode method writes jumpmode and the minimumangle of the cuemodelscript on
/// jumpcuemodelholder: normal is 0 with 2, jump is 1 with 60, and massé is 2 with 80. It then dims
/// the buttons and texts of the other two modes to 40% opacity, which here is pairs 1, 2 and 6, 7.
/// None of the three methods sets any button back to full opacity. jumpmodelholder must carry a
/// cuemodelscript, or GetComponent returns null and the assignment throws.
/// </summary>
public virtual void enternormalmode() {
jumpmode = 0;
jumpcuemodelholder.GetComponent<cuemodelscript>().minimumangle = 2;
jumpbuttons[1].image.color = new Color(1,1,1,0.4f);
jumpbuttons[2].image.color = new Color(1,1,1,0.4f);
jumpbuttontexts[1].color = new Color(1,1,1,0.4f);
jumpbuttontexts[2].color = new Color(1,1,1,0.4f);
jumpbuttons[6].image.color = new Color(1,1,1,0.4f);
jumpbuttons[7].image.color = new Color(1,1,1,0.4f);
jumpbuttontexts[6].color = new Color(1,1,1,0.4f);
jumpbuttontexts[7].color = new Color(1,1,1,0.4f);
}

/// <summary>
/// Dims indices 0, 2, 5 and 7, which are the normal and massé controls.
/// </summary>
public virtual void enterjumpmode() {
jumpmode = 1;
jumpcuemodelholder.GetComponent<cuemodelscript>().minimumangle = 60;
jumpbuttons[0].image.color = new Color(1,1,1,0.4f);
jumpbuttons[2].image.color = new Color(1,1,1,0.4f);
jumpbuttontexts[0].color = new Color(1,1,1,0.4f);
jumpbuttontexts[2].color = new Color(1,1,1,0.4f);
jumpbuttons[5].image.color = new Color(1,1,1,0.4f);
jumpbuttons[7].image.color = new Color(1,1,1,0.4f);
jumpbuttontexts[5].color = new Color(1,1,1,0.4f);
jumpbuttontexts[7].color = new Color(1,1,1,0.4f);
}

/// <summary>
/// Dims indices 0, 1, 5 and 6, which are the normal and jump controls.
/// </summary>
public virtual void entermassemode() {
jumpmode = 2;
jumpcuemodelholder.GetComponent<cuemodelscript>().minimumangle = 80;
jumpbuttons[0].image.color = new Color(1,1,1,0.4f);
jumpbuttons[1].image.color = new Color(1,1,1,0.4f);
jumpbuttontexts[1].color = new Color(1,1,1,0.4f);
jumpbuttontexts[0].color = new Color(1,1,1,0.4f);
jumpbuttons[5].image.color = new Color(1,1,1,0.4f);
jumpbuttons[6].image.color = new Color(1,1,1,0.4f);
jumpbuttontexts[5].color = new Color(1,1,1,0.4f);
jumpbuttontexts[6].color = new Color(1,1,1,0.4f);
}

/// <summary>
/// Does nothing unless ballcanbelifted is above zero. Otherwise it hides the spin and jump
/// controls, sends Takingshot with 0.1 to the cue model holder, and asks the cue ball, allballs[0],
/// to reset. The reset message depends on gametype. gamestage is set to 1 in every gametype, even
/// when no reset message is sent.
/// </summary>
public virtual void liftcueball() {
if (ballcanbelifted >0) {
spinimages[0].color = Color.clear;
spinimages[1].color = Color.clear;
spinimages[2].color = Color.clear;
// Only spinimages[0] is deactivated. Images 1 and 2 stay active and are only made fully
// transparent.
spinimages[0].gameObject.active = false;
// Indices 0 through 9 are used, so jumpbuttons must hold at least ten entries.
jumpbuttons[0].gameObject.active = false;
jumpbuttons[1].gameObject.active = false;
jumpbuttons[2].gameObject.active = false;
jumpbuttons[3].gameObject.active = false;
jumpbuttons[4].gameObject.active = false;
jumpbuttons[5].gameObject.active = false;
jumpbuttons[6].gameObject.active = false;
jumpbuttons[7].gameObject.active = false;
jumpbuttons[8].gameObject.active = false;
jumpbuttons[9].gameObject.active = false;
cuemodelholder.SendMessage("Takingshot",0.1f);
// Gametype 0 uses Resetballinplace and gametype 1 uses Resetball. Gametypes 2 and 3 send neither
// message.
if (gametype == 0) allballs[0].SendMessage("Resetballinplace",1.0f);
if (gametype == 1) allballs[0].SendMessage("Resetball",1.0f);
gamestage = 1;
}
}

/// <summary>
/// Does nothing unless ballcanbechanged is above zero. In gametypes 1 and 2 it flips the current
/// player's ball group. In gametype 3 it advances chosencolour. Gametype 0 is left unchanged.
/// </summary>
public virtual void changechosencolour() {
if (ballcanbechanged > 0) {
if (gametype ==1 || gametype ==2) {
// In gametypes 1 and 2, the two players always hold opposite groups: the player at the table
// (currentplayer 0 is player 1) takes the new group, and currentballtype follows it. Marking the
// choice as made stops it from being reassigned automatically.
if (currentballtype ==1) {
p1balltype = currentplayer;
p2balltype = 1 - currentplayer;
haschosenballtype = 1;
// Trace of the other branch: with currentplayer 1 and currentballtype 0, the code sets p1balltype
// to 0, p2balltype to 1 and currentballtype to 1. Any currentballtype other than 1 takes that
// branch.
currentballtype = 0;
} else {
p1balltype = 1 - currentplayer;
p2balltype = currentplayer;
haschosenballtype = 1;
currentballtype = 1;
}
// SetupLegalBalls runs after the group fields are written, so it sees the new values.
SetupLegalBalls();
}

if (gametype ==3) {
chosencolour++;
// chosencolour cycles through 16 to 21. From 21 it steps to 22 and wraps to 16. A starting value
// below 16, such as the initial 0, only counts up by one per call until it reaches that range.
if (chosencolour>21) chosencolour = 16;
SetupLegalBalls();
}
}
}
}
