// The three scenes, built in code as the editor would have saved them: the objects the scripts
// find by name and what their inspector fields hold. Art is a blank placeholder: named, empty
// sprites and materials.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Build;

public static class Scenes
{
    /// <summary>
    /// Fourteen names, the same count as the shaft and middle materials made for the menu and game
    /// cues.
    /// </summary>
    public static readonly string[] CueNames = { "House", "Club", "Ash", "Maple", "Ebony", "Rosewood", "Birch", "Walnut", "Cherry", "Oak", "Teak", "Cedar", "Hickory", "Ivory" };
    /// <summary>
    /// Ten entries, matching the ten-element cpuorder, cpubestbreaks and cpubestruns arrays and the
    /// ten face sprites.
    /// </summary>
    public static readonly string[] CpuNames = { "Alma Reyes", "Bo Lindqvist", "Cora Finch", "Dev Patel", "Edda Kron", "Fen Okafor", "Gus Moreau", "Hana Sato", "Ivo Brandt", "June Castle" };

    public static void Register()
    {
        // Each builder is stored under the scene index that Engine.sceneIndex reports; Program
        // starts index 0.
        Engine.RegisterScene(0, Splash);
        Engine.RegisterScene(1, Menu);
        Engine.RegisterScene(2, Game);
    }

    static void Splash()
    {
        var v = Add<varholderscript>(Make("varholder"));
        // The arrays are cloned, so a script that changes its copy leaves these shared lists as
        // they are.
        v.cuenames = (string[])CueNames.Clone();
        v.cpunames = (string[])CpuNames.Clone();
        // The order starts as the identity, 0 to 9, with one entry for each name in cpunames.
        v.cpuorder = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        v.cpubestbreaks = new[] { 147, 120, 102, 96, 88, 75, 64, 51, 40, 33 };
        v.cpubestruns = new[] { 15, 13, 12, 11, 10, 9, 8, 7, 6, 5 };
        v.platform = 2;

        Transform canvas = MakeCanvas("Splash Canvas").transform;
        var s = Add<splashscreenscript>(Make("Splash", canvas));
        s.splashdelay = 30;
        // At 1920 by 1080 and centred at (960, 540), the background covers the whole canvas.
        s.mainimage = Ui<Image>("Splash Background", canvas, 960, 540, 1920, 1080);
        // The start and end colours are both clear, so the background shows no colour at either
        // end.
        s.mainimagestartcolour = Color.clear;
        s.mainimageendcolour = Color.clear;
        s.zenreto = Ui<Image>("Logo Left", canvas, 700, 600, 300, 120);
        s.software = Ui<Image>("Logo Right", canvas, 1220, 600, 300, 120);
        s.yoron = Ui<Image>("Logo Island", canvas, 960, 420, 300, 120);
        s.japan = Ui<Image>("Logo Country", canvas, 960, 300, 300, 120);
    }

    static void Menu()
    {
        // The menu camera stands where View 5 of the game scene stands, at (0, 6, -12), and
        // carries the same two image effects as the game's roving camera.
        GameObject cam = Make("Main Camera", null, 0, 6, -12);
        Add<Camera>(cam);
        Add<BloomOptimized>(cam);
        Add<VignetteAndChromaticAberration>(cam);
        // An EventSystem is built so that the menu's buttons, sliders and fields receive input.
        Add<EventSystem>(Make("EventSystem"));
        // The menu script, its two audio sources, the camera and the effects all share one object.
        var m = Add<menucreencamscript>(cam);
        m.ballhitsound = Add<AudioSource>(cam);
        m.pocketsound = Add<AudioSource>(cam);
        m.cuenames = (string[])CueNames.Clone();
        m.playerfaces = Sprites("Face", 10);

        // The logo hangs from the camera at local (0, 2, 8), so it stays in the same spot of the
        // view.
        m.cueistlogo = Make("Logo", cam.transform, 0, 2, 8);
        Add<cueistlogoscript>(m.cueistlogo);
        Rend(m.cueistlogo, "Logo");

        GameObject table = Make("Pool Table", null, 0, 0, 0);
        Add<pooltablescript>(table);
        // As on the game table, there are six cushion renderers, one slate, two wood and one
        // metal, and each group has ten materials to pick from.
        m.rendcushions = Many(6, i => Rend(Make("Cushion " + i, table.transform), "Cushion"));
        m.rendslate = new[] { Rend(Make("Slate", table.transform), "Slate") };
        m.topwood = Many(2, i => Rend(Make("Wood " + (i + 1), table.transform), "Wood"));
        m.topmetal = new[] { Rend(Make("Metal", table.transform), "Metal") };
        m.rendcushionmaterials = Mats("Cushion", 10);
        m.rendslatematerials = Mats("Slate", 10);
        m.topwoodmaterials = Mats("Wood", 10);
        m.topmetalmaterials = Mats("Metal", 10);

        // The cue starts at z -1.4, the same value that targetdistance is given, and plusminus is
        // set to 0.3.
        GameObject cue = Make("Menu Cue", null, 2, 1, -1.4f);
        var mover = Add<menuscreencuemover>(cue);
        mover.shaft = Make("Menu Cue Shaft", cue.transform).transform;
        mover.targetdistance = -1.4f;
        mover.plusminus = 0.3f;
        // Index 0 of poolshafts is the mover's own shaft and index 1 is a second shaft;
        // poolmiddles keeps the same order, and each group has fourteen materials, one per cue
        // name.
        m.poolshafts = new[] { Rend(mover.shaft.gameObject, "Shaft"), Rend(Make("P2 Cue Shaft", cue.transform), "Shaft") };
        m.poolmiddles = new[] { Rend(Make("Menu Cue Middle", cue.transform), "Middle"), Rend(Make("P2 Cue Middle", cue.transform), "Middle") };
        m.poolshaftmaterials = Mats("Shaft", 14);
        m.poolmiddlematerials = Mats("Middle", 14);
        Add<balltimedmove>(Make("Menu Ball", null, 1, 0.2f, 0));

        Transform canvas = MakeCanvas("Menu Canvas").transform;
        GameObject panel = Ui<Image>("Main Panel", canvas, 960, 540, 1200, 800).gameObject;
        m.mainpanel = panel;
        // texts keeps this order, so texts[16] is the VR Hint label set below; the labels stack 40
        // pixels apart, from y 350 down to y -330.
        string[] labels = { "Game", "Game Short", "Play Type", "Play Type Short", "Break Rule", "Three Foul Rule", "Smoothing", "Bloom", "Vignette", "VR Mode", "Controller", "Invert", "Tilt", "P1 Cue", "P2 Cue", "Next Opponent", "VR Hint", "Ball Trails" };
        m.texts = Many(labels.Length, i => Label(labels[i], panel.transform, -400, 350 - i * 40));
        m.texts[16].text = "Put the phone in the viewer";
        m.buttons = new[] { Ui<Button>("9 Ball Options", panel.transform, 400, 300).gameObject };
        m.faceimage = Ui<Image>("Opponent Face", panel.transform, 400, 0, 200, 200);
        m.sliders = new[] { Ui<Slider>("Deadzone Slider", panel.transform, 400, -200), Ui<Slider>("Sensitivity Slider", panel.transform, 400, -250) };
        // Two name fields sit at y -300 and -350, each with a placeholder label as its child.
        m.ifield = Many(2, i =>
        {
            var f = Ui<InputField>("P" + (i + 1) + " Name", panel.transform, 400, -300 - i * 50);
            f.placeholder = Label("P" + (i + 1) + " Placeholder", f.transform, 0, 0);
            return f;
        });
        // All nine panels are built at (300, 540) with a size of 500 by 800.
        m.slidingpanels = Many(9, i => Ui<Image>("Panel " + (i + 1), canvas, 300, 540, 500, 800).gameObject);
        // Start puts away only eight panels; the ninth is built where it leaves them: off to the
        // right and hidden.
        m.slidingpanels[8].transform.localPosition = new Vector3(2300, 540, 0);
        m.slidingpanels[8].SetActive(false);
        // One button serves as both playbutton and startbutton.
        var play = Ui<Button>("Play Button", canvas, 960, 100);
        m.playbutton = play.gameObject;
        m.startbutton = play;
    }

    // The table: slate 20 x 10 (x -10..10, z -5..5) with its top at y 0.8, so that a ball rests
    // at the height the balls are racked at (1); cushions with gaps at six pockets, a hole in the
    // slate at each pocket, and under the table and all round it the tray (layer 13) that potted
    // balls, and balls that leave the table, fall onto.
    static void Table(maincameracontrol c)
    {
        // Every piece hangs under this object at the origin, so the corners given below are world
        // coordinates.
        Transform t = Make("Table").transform;
        // slate is the friction of the slate pieces and the tray, ball is the bounciness of the
        // ball body, and cushion is the bounciness of the cushions.
        const float slate = 0.6f, ball = 0.95f, cushion = 0.75f;
        // Slate pieces are on layer 12, run from y 0.3 to 0.8 and do not bounce.
        BoxCollider S(string n, float x0, float z0, float x1, float z1) => Block(n, 12, new Vector3(x0, 0.3f, z0), new Vector3(x1, 0.8f, z1), 0, slate, t);
        // The bed stops 0.7 short of x ±10 and 0.4 short of z ±5; the strips around it fill in the
        // rest, but leave the slate open at each corner where x is beyond ±9.3 and z beyond ±4.3,
        // and in the middle from x -0.5 to 0.5 where z is beyond ±4.6.
        var bed = S("Slate", -9.3f, -4.6f, 9.3f, 4.6f);
        S("Slate Left", -10.5f, -4.3f, -9.3f, 4.3f); S("Slate Right", 9.3f, -4.3f, 10.5f, 4.3f);
        S("Slate Top Left", -9.3f, 4.6f, -0.5f, 5.5f); S("Slate Top Right", 0.5f, 4.6f, 9.3f, 5.5f);
        S("Slate Bottom Left", -9.3f, -5.5f, -0.5f, -4.6f); S("Slate Bottom Right", 0.5f, -5.5f, 9.3f, -4.6f);
        // Cushions are on layer 11 and stand on the slate from y 0.8 to 1.2; they bounce with
        // cushion and have no friction.
        BoxCollider K(string n, float x0, float z0, float x1, float z1) => Block(n, 11, new Vector3(x0, 0.8f, z0), new Vector3(x1, 1.2f, z1), cushion, 0, t);
        // The long cushions leave a 1.1-wide gap at x 0 and stop at x ±9.2, and the end cushions
        // stop at z ±4.2; their inner faces sit at z ±5 and x ±10.
        var cushions = new[] {
            K("Cushion Top Left", -9.2f, 5, -0.55f, 5.5f), K("Cushion Top Right", 0.55f, 5, 9.2f, 5.5f),
            K("Cushion Bottom Left", -9.2f, -5.5f, -0.55f, -5), K("Cushion Bottom Right", 0.55f, -5.5f, 9.2f, -5),
            K("Cushion Left", -10.5f, -4.2f, -10, 4.2f), K("Cushion Right", 10, -4.2f, 10.5f, 4.2f) };
        // The rails, on layer 15, wall in the table from x ±10.5 to ±11 and from z ±5.5 to ±6,
        // rising from y -0.9 to 1.4 with bounciness 0.3.
        Block("Rail Left", 15, new Vector3(-11, -0.9f, -6), new Vector3(-10.5f, 1.4f, 6), 0.3f, 0, t);
        Block("Rail Right", 15, new Vector3(10.5f, -0.9f, -6), new Vector3(11, 1.4f, 6), 0.3f, 0, t);
        Block("Rail Top", 15, new Vector3(-11, -0.9f, 5.5f), new Vector3(11, 1.4f, 6), 0.3f, 0, t);
        Block("Rail Bottom", 15, new Vector3(-11, -0.9f, -6), new Vector3(11, 1.4f, -5.5f), 0.3f, 0, t);
        // The tray's top at y -0.5 lies below the slate's underside at 0.3, and at 200 by 200 it
        // reaches far past the rails.
        Block("Pocket Tray", 13, new Vector3(-100, -0.9f, -100), new Vector3(100, -0.5f, 100), 0, slate, t);
        // Pockets in order round the table; targets 3-5 and 12-14 are the middle pockets.
        var pockets = new[] { new Vector3(-10, 0, 5), new Vector3(0, 0, 5), new Vector3(10, 0, 5), new Vector3(10, 0, -5), new Vector3(0, 0, -5), new Vector3(-10, 0, -5) };
        // Each pocket gets three targets at index p * 3 + k, so pocket 1 at (0, 0, 5) owns targets
        // 3, 4 and 5.
        c.pockettargets = new Transform[18];
        // Each pocket has one fireworks system and one fireworksareon entry, in the same order as
        // the pockets.
        c.newfireworks = new ParticleSystem[6];
        for (int p = 0; p < 6; p++)
        {
            Vector3 q = pockets[p];
            // The middle pockets are the two with x 0.
            bool middle = q.x == 0;
            // sx and sz are the signs of the pocket's x and z; a middle pocket's x of 0 gives sx
            // 1, which the middle branch does not use.
            float sx = q.x < 0 ? -1 : 1, sz = q.z < 0 ? -1 : 1;
            // Mouths sit at y 1, the ball height; pocket 0 at (-10, 0, 5) gets the mouth (-9.6, 1,
            // 4.6), and a middle pocket gets (0, 1, ±4.75).
            Vector3 mouth = middle ? new Vector3(0, 1, sz * 4.75f) : new Vector3(sx * 9.6f, 1, sz * 4.6f);
            // The two extra targets lie on either side of the mouth: 0.2 along x for a middle
            // pocket, and for a corner 0.15 along a line square to the corner's diagonal, so
            // pocket 0's are (-9.75, 1, 4.45) and (-9.45, 1, 4.75).
            Vector3[] aim = middle
                ? new[] { mouth, mouth + new Vector3(-0.2f, 0, 0), mouth + new Vector3(0.2f, 0, 0) }
                : new[] { mouth, mouth + new Vector3(sx * 0.15f, 0, -sz * 0.15f), mouth + new Vector3(-sx * 0.15f, 0, sz * 0.15f) };
            for (int k = 0; k < 3; k++) c.pockettargets[p * 3 + k] = Make("Pocket Target " + (p * 3 + k), t, aim[k].x, aim[k].y, aim[k].z).transform;
            // The fireworks stand over the pocket centre at y 1.1.
            c.newfireworks[p] = Add<ParticleSystem>(Make("Fireworks " + p, t, q.x, 1.1f, q.z));
        }
        c.fireworksareon = new int[6];
        // Cushion renderer i goes on cushion collider i, so the renderer order follows the array
        // above; the slate renderer goes on the main bed.
        c.rendcushions = Many(6, i => Rend(cushions[i].gameObject, "Cushion"));
        c.rendslate = new[] { Rend(bed.gameObject, "Slate") };
        c.topwood = Many(2, i => Rend(Make("Wood " + (i + 1), t), "Wood"));
        c.topmetal = new[] { Rend(Make("Metal", t), "Metal") };
        c.rendcushionmaterials = Mats("Cushion", 10);
        c.rendslatematerials = Mats("Slate", 10);
        c.topwoodmaterials = Mats("Wood", 10);
        c.topmetalmaterials = Mats("Metal", 10);
        // The shadow has one renderer and two extra materials, one for each game type named.
        c.tableshadow = Rend(Make("Table Shadow", t), "Shadow");
        c.tableshadowpool = new Material("Shadow Pool");
        c.tableshadowsnooker = new Material("Shadow Snooker");
        // The spots sit 0.01 above the slate top, at x -5 and x 5; in Game the aiming rig starts
        // near the first, at x -5.1, and both aiming targets start at the second's x.
        c.spot1 = Make("Spot 1", t, -5, 0.81f, 0); Rend(c.spot1, "Spot");
        c.spot2 = Make("Spot 2", t, 5, 0.81f, 0); Rend(c.spot2, "Spot");
        // Both triangles are built at (6.7, 1, 0) with a thin 0.1 by 0.4 by 2 box that has zero
        // bounciness and zero dynamic friction.
        GameObject Triangle(string n)
        {
            GameObject g = Make(n, t, 6.7f, 1, 0);
            Add<trianglescript>(g);
            Rend(g, "Triangle");
            var box = Add<BoxCollider>(g);
            box.size = new Vector3(0.1f, 0.4f, 2);
            box.material = new PhysicMaterial { bounciness = 0, dynamicFriction = 0 };
            return g;
        }
        c.triangle1 = Triangle("Triangle 9");
        c.triangle2 = Triangle("Triangle 15");

        // The ball prefab: the root carries the ball number as its tag, the child "newball1" the
        // body, and a shadow follows it.
        GameObject root = Make("Ball");
        root.tag = "0";
        GameObject nb = Make("newball1", root.transform);
        nb.tag = "0";
        // Layer 10 is in both layer masks set at the end of Game.
        nb.layer = 10;
        Add<Rigidbody>(nb);
        var sphere = Add<SphereCollider>(nb);
        // A radius of 0.2 resting on a slate top at 0.8 puts the ball's centre at 1.
        sphere.radius = 0.2f;
        sphere.material = new PhysicMaterial { bounciness = ball, dynamicFriction = 0 };
        Rend(nb, "Ball");
        // Four audio sources go on the body.
        for (int i = 0; i < 4; i++) Add<AudioSource>(nb);
        var slow = Add<ballslowdown>(nb);
        slow.balltrail = Make("Trail", nb.transform);
        slow.cueballsmoke = Add<ParticleSystem>(Make("Smoke", nb.transform));
        slow.allmaterials = Mats("Ball", 24);
        // The impact effect and the ball root are both passed to Engine.MarkAsset; the impact goes
        // to ballslowdown's impactpartprefab and the root to ballprefab.
        GameObject impact = Make("Impact");
        Add<destroyprefab>(impact);
        Add<ParticleSystem>(impact);
        Engine.MarkAsset(impact);
        slow.impactpartprefab = impact.transform;
        GameObject shadow = Make("Shadow", root.transform);
        // The shadow is a sibling of the body under the root and is set to follow the body.
        Add<ballshadowfollow>(shadow).balltofollow = nb.transform;
        Rend(shadow, "Ball Shadow");
        Engine.MarkAsset(root);
        c.ballprefab = root.transform;
    }

    // One set of the game's on-screen elements; the flat set is index 0 and the VR set index 1.
    class Hud
    {
        /// <summary>
        /// Each field holds one element of a set; Game turns the two sets into two-entry arrays,
        /// one field at a time.
        /// </summary>
        public Image face, centre, p1holder, p2holder, p1ball, p2ball;
        public GameObject layout;
        public Text frames, foul, p1name, p2name, p1info, p2info, p1score, p2score, p1break, p2break;
        public Button[] jump;
        public Text[] jumptext;
    }

    static Hud MakeHud(Transform canvas, string pre)
    {
        // Both sets use the same canvas positions; the name prefix keeps their objects apart, so a
        // GameObject.Find name picks out a single set.
        var h = new Hud();
        h.face = Ui<Image>(pre + "Opponent Face", canvas, 1700, 900, 150, 150);
        h.centre = Ui<Image>(pre + "Centre", canvas, 960, 1000, 300, 60);
        h.layout = Ui<Image>(pre + "Control Layout", canvas, 960, 540, 800, 500).gameObject;
        // The frames label, and the scores, breaks and target ball images below, are children of
        // their holders and move with them.
        h.frames = Label(pre + "Frames", h.centre.transform, 0, 0);
        h.foul = Label(pre + "Foul Text", canvas, 960, 700);
        h.p1name = Label(pre + "P1 Name", canvas, 300, 1040);
        h.p2name = Label(pre + "P2 Name", canvas, 1620, 1040);
        h.p1info = Label(pre + "P1 Info", canvas, 300, 1010);
        h.p2info = Label(pre + "P2 Info", canvas, 1620, 1010);
        h.p1holder = Ui<Image>(pre + "P1 Holder", canvas, 300, 960, 300, 60);
        h.p2holder = Ui<Image>(pre + "P2 Holder", canvas, 1620, 960, 300, 60);
        h.p1ball = Ui<Image>(pre + "P1 Target Ball", h.p1holder.transform, -100, 0, 50, 50);
        h.p2ball = Ui<Image>(pre + "P2 Target Ball", h.p2holder.transform, -100, 0, 50, 50);
        h.p1score = Label(pre + "P1 Score", h.p1holder.transform, 0, 0);
        h.p2score = Label(pre + "P2 Score", h.p2holder.transform, 0, 0);
        h.p1break = Label(pre + "P1 Break", h.p1holder.transform, 100, 0);
        h.p2break = Label(pre + "P2 Break", h.p2holder.transform, 100, 0);
        // The five mode buttons sit at x 100, from y 500 down to 260 and 60 apart, each with a
        // label child that shows its mode name.
        string[] modes = { "Normal", "Jump", "Masse", "Lift Ball", "Change Ball" };
        h.jump = Many(5, i => Ui<Button>(pre + modes[i] + " Button", canvas, 100, 500 - i * 60));
        h.jumptext = Many(5, i => Label(pre + modes[i] + " Label", h.jump[i].transform, 0, 0, modes[i]));
        return h;
    }

    static void Game()
    {
        Add<EventSystem>(Make("EventSystem"));
        // Both aiming targets start at (5, 1, 0).
        GameObject statictarget = Make("Static Target", null, 5, 1, 0);
        GameObject cpushottarget = Make("CPU Shot Target", null, 5, 1, 0);

        // The aiming rig follows the cue ball; the swivels turn about y and the camera zooms
        // along its local z.
        Transform spot = Make("Cue Ball Spot", null, -5.1f, 1, 0).transform;
        // Both followers start on the cue ball spot and take it as their target; they differ only
        // in movepercent, 0.2 against 0.05.
        GameObject follower = Make("Ball Follower", null, -5.1f, 1, 0);
        var follow = Add<ballfollower>(follower);
        follow.movepercent = 0.2f;
        follow.targetf = spot;
        GameObject slower = Make("Ball Follower Slower", null, -5.1f, 1, 0);
        var followslower = Add<ballfollowerslower>(slower);
        followslower.movepercent = 0.05f;
        followslower.targetfs = spot;
        // A swivel hangs under the faster follower, so it moves with it, and is set to turn toward
        // its target within 0 to 360 degrees.
        looakatsmooth Swivel(string n, Transform target)
        {
            var s = Add<looakatsmooth>(Make(n, follower.transform));
            s.targetsw = target;
            s.m_RotationRange = new Vector2(0, 360);
            s.m_FollowSpeed = 0.3f;
            return s;
        }
        var swivel = Swivel("Ball Follower Swivel", statictarget.transform);
        var cpuswivel = Swivel("CPU Ball Follower Swivel", cpushottarget.transform);
        // The chain runs swivel, manual swiveller, camera holder at local (0, 2.5, -9), second
        // holder, camera, so the camera sits 9 units behind the swivel and 2.5 above it.
        GameObject manual = Make("Manual Swiveller", swivel.transform);
        GameObject camholder = Make("Camera Holder", manual.transform, 0, 2.5f, -9);
        GameObject camsecond = Make("Camera Second Holder", camholder.transform);
        GameObject cam = Make("Main Camera B", camsecond.transform);
        // maincameracontrol lives on the camera and gets the whole scene wired into its fields,
        // both below and in Table.
        var c = Add<maincameracontrol>(cam);
        c.thiscamera = Add<Camera>(cam);
        c.cuehitsound = Add<AudioSource>(cam);

        // A cue rig: the cue holder slides along its local x toward the hit target; both hang
        // under the jump cue holder, which tilts the cue up (2 degrees to start) without turning
        // it off the aim. The player's hangs under a pivot that turns back the hit point holder's
        // turn, so that it stays level unless its long collider lifts it over a cushion or ball.
        (GameObject jumpcue, GameObject holder, GameObject target, GameObject hpholder, GameObject hp) Cue(Transform parent, string pre, bool lifted)
        {
            GameObject hpholder = Make(pre + "Hit Point Holder", parent);
            // The hit point sits 0.2 back along the holder's local z, the same as the ball radius
            // set in Table.
            GameObject hp = Make(pre + "Hit Point", hpholder.transform, 0, 0, -0.2f);
            // With lifted, the jump cue holder goes under a new pivot below the hit point holder;
            // otherwise it goes straight under parent.
            GameObject jumpcue = Make(pre + "Jump Cue Holder", lifted ? Make(pre + "Cue Pivot", hpholder.transform).transform : parent);
            // The -90 turn about y points local x along the parent's z; together with the -2 about
            // z, the cue holder at x -12 lands at about (0, 0.42, -12), 12 back along the parent's
            // -z and 12 × sin 2° higher.
            jumpcue.transform.localRotation = Quaternion.Euler(0, -90, -2);
            GameObject holder = Make(pre + "Cue Holder", jumpcue.transform, -12, 0, 0);
            // A 90 degree turn about z lays the holder's local y along the jump cue holder's x
            // line.
            holder.transform.localRotation = Quaternion.Euler(0, 0, 90);
            Add<newcuemodelmover>(holder).shaft = Rend(Make(pre + "Cue Shaft", holder.transform), "Shaft").transform;
            // The hit target sits at the jump cue holder's origin, the front end of the line the
            // cue holder lies on.
            GameObject target = Make(pre + "Hit Target", jumpcue.transform);
            return (jumpcue, holder, target, hpholder, hp);
        }
        var human = Cue(manual.transform, "", true);
        var cpu = Cue(cpuswivel.transform, "CPU ", false);
        // This is the Cue Pivot, since the human cue was built with lifted set.
        Transform pivot = human.jumpcue.transform.parent;
        // The trigger sphere, radius 0.25, sits under the pivot at (0, 0.2, -1.2); its layer 14 is
        // in neither layer mask.
        GameObject longcollider = Make("Cue Long Collider", pivot, 0, 0.2f, -1.2f);
        longcollider.layer = 14;
        var trigger = Add<SphereCollider>(longcollider);
        trigger.radius = 0.25f;
        trigger.isTrigger = true;
        var lifter = Add<cuelongcolliderscript>(longcollider);
        lifter.holder = pivot;
        lifter.hitpointholder = human.hpholder.transform;
        var tilt = Add<cuemodelscript>(human.jumpcue);
        tilt.angletarget = human.hpholder.transform;
        tilt.forwardtarget = swivel.transform;
        tilt.forwardtarget2 = manual.transform;
        tilt.hitpointpos = human.hp.transform;
        // The shaft renderers are found again through each cue holder's newcuemodelmover; index 0
        // is the human cue and index 1 the CPU's, the same order that poolmiddles and the two type
        // arrays keep.
        c.poolshafts = new[] { human.holder, cpu.holder }.Select(h => h.GetComponent<newcuemodelmover>().shaft.GetComponent<Renderer>()).ToArray();
        c.poolmiddles = new[] { Rend(Make("Cue Middle", human.holder.transform), "Middle"), Rend(Make("CPU Cue Middle", cpu.holder.transform), "Middle") };
        c.poolshaftmaterials = Mats("Shaft", 14);
        c.poolmiddlematerials = Mats("Middle", 14);
        c.poolcuetypes = new int[2];
        c.poolmiddletypes = new int[2];

        c.ballfollower = follower; c.ballfollowerslower = slower;
        c.ballfollowerswivel = swivel.gameObject; c.cpuballfollowerswivel = cpuswivel.gameObject;
        c.manualswiveller = manual; c.camsecondholder = camsecond;
        c.cuemodelholder = human.holder; c.hittarget = human.target; c.hitpointholder = human.hpholder; c.hitpoint = human.hp;
        c.cpucuemodelholder = cpu.holder; c.cpuhittarget = cpu.target; c.cpuhitpointholder = cpu.hpholder; c.cpuhitpoint = cpu.hp;
        c.jumpcuemodelholder = human.jumpcue;
        c.cpushottarget = cpushottarget;
        c.aimsphere = Make("Aim Sphere"); Rend(c.aimsphere, "Aim");
        c.clearball1 = Make("Ghost Ball"); Rend(c.clearball1, "Ghost");
        c.clearball2 = Make("Object Ball End"); Rend(c.clearball2, "Ghost");
        c.lineholder1 = Make("Guide Line"); Add<LineRenderer>(c.lineholder1);
        c.lineholder2 = Make("Object Ball Line"); Add<LineRenderer>(c.lineholder2);
        c.line1material = new Material("Line 1");
        c.line2material = new Material("Line 2");
        c.clearballmaterial = new Material("Ghost");
        c.cbfirstcolour = new Color(1, 1, 1, 0.5f);
        c.line1color1 = Color.white; c.line1color2 = new Color(1, 1, 1, 0.3f);

        GameObject roving = Make("Roving Camera", null, -14, 4, 0);
        c.rovingcamera = Add<Camera>(roving);
        Add<BloomOptimized>(roving);
        Add<VignetteAndChromaticAberration>(roving);
        c.rovingcameratarget = Make("Roving Camera Target").transform;
        // View 5 keeps its default rotation, so it looks along +z from the menu camera's spot.
        c.camerapositions = new[] { Make("View 2", null, 0, 18, 0), Make("View 3", null, -14, 5, 0), Make("View 4", null, 14, 5, 0), Make("View 5", null, 0, 6, -12) }.Select(g => g.transform).ToArray();
        // Each view looks at the table: from above, and down the table from either end.
        c.camerapositions[0].localRotation = Quaternion.Euler(90, 0, 0);
        c.camerapositions[1].localRotation = Quaternion.Euler(16, 90, 0);
        c.camerapositions[2].localRotation = Quaternion.Euler(16, -90, 0);
        // The VR camera is built inactive.
        c.vrcam = Make("VR Camera", null, -14, 3, 0);
        Add<Camera>(c.vrcam);
        Add<GvrViewer>(c.vrcam);
        c.vrcam.SetActive(false);
        // The listener follows the roving camera, not the main one.
        Add<listenerscript>(Make("Listener")).camtofollow = roving.transform;

        Table(c);

        c.maincanvas = MakeCanvas("Canvas");
        // The VR canvas draws in world space for the VR camera; the flat canvas keeps the overlay
        // default.
        c.mainvrcanvas = MakeCanvas("VR Canvas", RenderMode.WorldSpace);
        c.mainvrcanvas.worldCamera = c.vrcam.GetComponent<Camera>();
        Transform flat = c.maincanvas.transform, vr = c.mainvrcanvas.transform;
        // Each array filled below has two entries, flat then VR; jumpbuttons and jumpbuttontexts
        // have ten, with flat at 0 to 4 and VR at 5 to 9.
        Hud[] hud = { MakeHud(flat, ""), MakeHud(vr, "VR ") };
        c.faceimage = hud.Select(h => h.face).ToArray();
        c.centreholder = hud.Select(h => h.centre).ToArray();
        c.controllayout = hud.Select(h => h.layout).ToArray();
        c.framestext = hud.Select(h => h.frames).ToArray();
        c.foultext = hud.Select(h => h.foul).ToArray();
        c.p1nametext = hud.Select(h => h.p1name).ToArray(); c.p2nametext = hud.Select(h => h.p2name).ToArray();
        c.p1infotext = hud.Select(h => h.p1info).ToArray(); c.p2infotext = hud.Select(h => h.p2info).ToArray();
        c.p1scoretext = hud.Select(h => h.p1score).ToArray(); c.p2scoretext = hud.Select(h => h.p2score).ToArray();
        c.p1breaktext = hud.Select(h => h.p1break).ToArray(); c.p2breaktext = hud.Select(h => h.p2break).ToArray();
        c.p1holder = hud.Select(h => h.p1holder).ToArray(); c.p2holder = hud.Select(h => h.p2holder).ToArray();
        c.p1ballimage = hud.Select(h => h.p1ball).ToArray(); c.p2ballimage = hud.Select(h => h.p2ball).ToArray();
        c.jumpbuttons = hud.SelectMany(h => h.jump).ToArray();
        c.jumpbuttontexts = hud.SelectMany(h => h.jumptext).ToArray();
        c.playerfaces = Sprites("Face", 10);
        c.ballimages = Sprites("Ball Image", 27);
        c.potpercenttext = Label("Pot Percent", flat, 960, 30);
        c.spinimages = Many(3, i => Ui<Image>("Spin " + i, flat, 1700, 200, 200 - i * 150, 200 - i * 150));
        c.spinimagepositions = new Vector3[3];
        c.spinimagecolours = new Color[3];
        c.arrowholder = Ui<Image>("Arrows", flat, 960, 200, 300, 300);
        c.arrowdropholder = Ui<Image>("Drop", flat, 960, 200, 80, 80);
        c.rerackbutton = Ui<Button>("Rerack Button", flat, 1800, 1000);
        Label("Rerack Label", c.rerackbutton.transform, 0, 0, "Re-Rack");
        // Each player has eight potted-ball images, 40 pixels apart: P1 from x 150 to 430 and P2
        // from 1470 to 1750.
        c.p1smallballimages = Many(8, i => Ui<Image>("P1 Potted " + i, flat, 150 + i * 40, 920, 36, 36));
        c.p2smallballimages = Many(8, i => Ui<Image>("P2 Potted " + i, flat, 1470 + i * 40, 920, 36, 36));
        c.p1smallballtargetscale = new Vector3(1.5f, 1.5f, 1);
        c.p1balltargetscale = new Vector3(1.5f, 1.5f, 1);
        c.p1scoretargetscale = new Vector3(1.5f, 1.5f, 1);

        // Pause menus: 0 controller, 1 touch, 2 mouse and keyboard, 3 VR.
        string[] pauseNames = { "Controller", "Touch", "Mac", "VR" };
        // Each pause canvas gets its own resume button, label, three toggles and two sliders at
        // the same heights; every array is indexed in the order of pauseNames.
        c.pausecanvas = Many(4, i => MakeCanvas("Pause Menu " + pauseNames[i]));
        c.pausefirstobject = Many(4, i => Ui<Button>("Resume " + i, c.pausecanvas[i].transform, 960, 700).gameObject);
        for (int i = 0; i < 4; i++) Label("Paused " + i, c.pausecanvas[i].transform, 960, 800, "Paused");
        c.usetilttoggle = Many(4, i => Ui<Toggle>("Tilt " + i, c.pausecanvas[i].transform, 960, 600));
        c.usemotiontoggle = Many(4, i => Ui<Toggle>("Motion " + i, c.pausecanvas[i].transform, 960, 550));
        c.usereversetoggle = Many(4, i => Ui<Toggle>("Invert " + i, c.pausecanvas[i].transform, 960, 500));
        c.sensitivityslider = Many(4, i => Ui<Slider>("Sensitivity " + i, c.pausecanvas[i].transform, 960, 450));
        c.deadzoneslider = Many(4, i => Ui<Slider>("Deadzone " + i, c.pausecanvas[i].transform, 960, 400));

        // Ten ambient colours and 24 background colours come from the cycling scheme in Build.
        c.ambientcolors = Colours(10);
        c.cambackcolours = Colours(24);
        c.packdistx = 0.35f;
        c.packdisty = 0.2f;
        // Measured against the cushion faces at x ±10 and z ±5, 9.7 and 4.7 lie 0.3 inside them
        // and 9.8 and 4.8 lie 0.2 inside; breaklinedist -5 is the x of Spot 1.
        c.maxxdisttodrop = 9.7f;
        c.maxzdisttodrop = 4.7f;
        c.maxxdistfordouble = 9.8f;
        c.maxzdistfordouble = 4.8f;
        c.safedisttodrop = 0.45f;
        c.breaklinedist = -5;
        c.breakcircledist = 1.72f;
        c.spinmultiplier = 1;
        // Bits 9, 10 and 11 make 3584, and bits 9 and 10 make 1536; here layer 10 is the ball
        // body's and 11 the cushions', while slate 12, tray 13, long collider 14 and rails 15 are
        // left out of both masks.
        c.lineLayerMask = (1 << 9) | (1 << 10) | (1 << 11);
        c.ballLayerMask = (1 << 9) | (1 << 10);
        // The ball arrays hold 22 entries, while ballsmoving and ballspotted hold 25.
        c.allballs = new Rigidbody[22];
        c.ballsmoving = new int[25];
        c.ballspotted = new int[25];
        c.legalballstohit = new int[22];
        c.legalballstopot = new int[22];
        c.ballpointvalue = new float[22];
        c.ballpointvalue[0] = 4;
        // Index 0 is worth 4, indexes 1 to 15 are worth 1, and indexes 16 to 21 are worth i - 14,
        // from 2 up to 7.
        for (int i = 1; i < 22; i++) c.ballpointvalue[i] = i < 16 ? 1 : i - 14;
    }
}
