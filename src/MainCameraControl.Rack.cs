/*
 * Builds the table look and the starting rack for a new game, according to gametype. setupballs
 * first refreshes the frames label and measures the first spin image in screen pixels, storing its
 * centre and half-width in tchballcentre and tchballradius. It then destroys the rack triangle and
 * spots not needed for the game type, and swaps shadow, cushion, slate, wood and metal materials
 * using the selected material indices. Finally it resets firstballhit and cushionshit, and
 * instantiates one ballprefab per ball. Each ball's child Rigidbody goes into allballs at the
 * index equal to the ball's tag, with the cue ball at index 0 on layer 9 and handed to both
 * follower components.
 */
using UnityEngine;

public partial class maincameracontrol : MonoBehaviour
{
/// <summary>
/// Must run after gametype and the material index fields are set, because every branch below reads
/// them. allballs must have at least totalnumberofballs slots, which is 10, 16 or 22 here. Any
/// gametype other than 0 to 3 still gets materials applied but no balls.
/// </summary>
public virtual void setupballs()
{
	// Shows the frame counts on two lines, such as "Frames", then "2  -  1" when p1frames is 2 and
	// p2frames is 1. usingvr selects which of the parallel UI elements is written.
	framestext[usingvr].text="Frames" + "\n" + p1frames + "  -  " + p2frames;

	// GetWorldCorners fills corners, which needs at least four slots, in the order bottom-left,
	// top-left, top-right, bottom-right. Indices 1 and 3 are therefore diagonally opposite corners
	// of the image.
	this.spinimages[0].rectTransform.GetWorldCorners(this.corners);
	Vector2 screenPoint = default(Vector2);
	Vector2 screenPoint2 = default(Vector2);

	// For Screen Space - Camera and World Space canvases the projection needs the canvas camera.
	// Otherwise, for an overlay canvas, a null camera maps world coordinates straight to pixels.
	if (this.maincanvas.renderMode == RenderMode.ScreenSpaceCamera || this.maincanvas.renderMode == RenderMode.WorldSpace)
	{
		screenPoint = RectTransformUtility.WorldToScreenPoint(this.maincanvas.worldCamera, this.corners[1]);
		screenPoint2 = RectTransformUtility.WorldToScreenPoint(this.maincanvas.worldCamera, this.corners[3]);
	}
	else
	{
		screenPoint = RectTransformUtility.WorldToScreenPoint(null, this.corners[1]);
		screenPoint2 = RectTransformUtility.WorldToScreenPoint(null, this.corners[3]);
	}
	// The midpoint of two opposite corners is the image centre in screen pixels, for example
	// top-left (100, 300) and bottom-right (180, 220) give (140, 260).
	this.tchballcentre = (screenPoint + screenPoint2) / 2f;
	// Half the horizontal distance between the corners is taken as the radius. With the corners
	// above, (100 - 180) * 0.5 = -40, so the negated form below yields 40.
	this.tchballradius = (screenPoint.x - screenPoint2.x) * 0.5f;
	// Written as a negated comparison so that the result is non-negative whichever corner ends up
	// on the left on screen.
	if (!(this.tchballradius >= 0f))
	{
		this.tchballradius = (screenPoint2.x - screenPoint.x) * 0.5f;
	}

	
	// Game type 0 keeps triangle1 and destroys triangle2. Every other game type destroys
	// triangle1. Destroy with a zero delay removes the object at the end of the current frame, not
	// immediately.
	if (gametype==0)
	{
		Destroy(triangle2,0);

	} else {
		Destroy(triangle1,0);
	}

	
	
	// Renderer.materials returns a copy of the array, so the first slot is changed on the copy and
	// the array is assigned back. Writing into the returned array alone would not change the
	// renderer.
	if (gametype==2)
	
	{

		Material[] changehighercushions = tableshadow.materials;
		changehighercushions[0]= tableshadowpool;
	    tableshadow.materials = changehighercushions;


	}

	
	
	// Game type 3 also reaches the triangle1 destroy above, so here both triangles are removed,
	// along with spot1 and spot2 after a 0.1 second delay.
	if (gametype==3)
	
	{

			Destroy(triangle2,0);

		Material[] changehighercushions = tableshadow.materials;
		changehighercushions[0]= tableshadowsnooker;
	    tableshadow.materials = changehighercushions;



			Destroy(spot1,0.1f);
			Destroy(spot2,0.1f);


	}
	
	
	
	
    // Applies the same cushion material to slot 0 of six cushion renderers. rendcushions needs at
    // least six entries, and cushionmaterial must be a valid index into rendcushionmaterials.
    int k;
	Material[] changecushions;
	for (k=0; k < 6; k=k+1)

	{
	changecushions = rendcushions[k].materials;
	changecushions[0]= rendcushionmaterials[cushionmaterial];


    rendcushions[k].materials = changecushions;

	}

	
	// The slate reuses the cushionmaterial index, so rendslatematerials must have at least as many
	// entries as that index requires.
	Material[] changeslate = rendslate[0].materials;
	changeslate[0]= rendslatematerials[cushionmaterial];


    rendslate[0].materials = changeslate;


	// Both wood renderers receive the same topwoodmaterial entry, so topwood needs at least two
	// entries.
	Material[] changetopwood = topwood[0].materials;
	changetopwood[0]= topwoodmaterials[topwoodmaterial];


    topwood[0].materials = changetopwood;

	Material[] changetopwood2 = topwood[1].materials;
	changetopwood2[0]= topwoodmaterials[topwoodmaterial];


    topwood[1].materials = changetopwood2;

	Material[] changetopmetal = topmetal[0].materials;
	changetopmetal[0]= topmetalmaterials[topmetalmaterial];


    topmetal[0].materials = changetopmetal;




	// Cleared before the new rack exists, so no count carries over from the previous game.
	firstballhit=0;
	cushionshit=0;



	// Game type 0 racks ten balls, the cue ball plus tags 1 to 9, in a diamond. Rows hold 1, 2, 3,
	// 2 and 1 balls.
	if (gametype==0)
	{
		// The break labels are made invisible and relabelled, while their target colours below are
		// set to white.
		p1breaktext[usingvr].color = Color.clear;
		p2breaktext[usingvr].color = Color.clear;


		p1breaktext[usingvr].text="Fouls";
		p2breaktext[usingvr].text="Fouls";

		p1breaktargetcolor=Color.white;
		p2breaktargetcolor=Color.white;

		// The count includes the cue ball, so indices 0 to 9 of allballs are filled by this
		// branch.
		totalnumberofballs=10;
		// The cue ball is placed at x = -5.1 on the centre line. It keeps the prefab's tag, since
		// only object balls are tagged below.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(-5.1f,1,0), Quaternion.Euler(Vector3.forward));



		// The Rigidbody sits on the child named "newball1", not on the instantiated root.
		// Transform.Find returns null if that child is absent, and the next line would then throw.
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		// Only the cue ball is moved to layer 9, which sets it apart from the object balls for any
		// layer-based physics or raycast filtering.
		balltftemp.gameObject.layer = 9;
		allballs[0]=ballrbtemp;
		// Both follower components track the cue ball's transform from the start of the game.
		this.ballfollower.GetComponent<ballfollower>().targetf=balltftemp;
		this.ballfollowerslower.GetComponent<ballfollowerslower>().targetfs=balltftemp;
		// The random offsets are assigned zero before use, so every rack position below depends
		// only on packdistx and packdisty.
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		// The apex ball, tag 1, sits at x = 5. Each later row steps packdistx further along x, and
		// balls are spaced two packdisty apart across z. For example, with packdistx 0.35 and
		// packdisty 0.2, the second row sits at x = 5.35 with z = ±0.2.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5,1,randomspacez+0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="1";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[1]=ballrbtemp;
		// Focus starts on the apex ball, index 1.
		nowinfocus=1;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx,1,randomspacez+0+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="6";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[6]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx,1,randomspacez+0-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="5";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[5]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		// Third row, at 5 + 2 * packdistx: tag 2 at -2 * packdisty, tag 9 at the centre and tag 4
		// at +2 * packdisty.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx,1,randomspacez+0-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="2";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[2]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx,1,randomspacez+0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="9";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[9]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx,1,randomspacez+0+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="4";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[4]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		// Fourth row narrows back to two balls, tags 7 and 8 at ±packdisty, and the single tag 3
		// ball closes the diamond at 5 + 4 * packdistx.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx,1,randomspacez+0-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="7";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[7]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx,1,randomspacez+0+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="8";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[8]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx+packdistx,1,randomspacez+0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="3";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[3]=ballrbtemp;
	


	}



	// Game types 1 and 2 share one sixteen-ball triangle: the cue ball plus tags 1 to 15 in rows
	// of 1, 2, 3, 4 and 5.
	if (gametype==1 || gametype==2)
	{

		// Sixteen balls fill allballs indices 0 to 15, each object ball stored at the index equal
		// to its tag.
		totalnumberofballs=16;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(-5.1f,1,0), Quaternion.Euler(Vector3.forward));



		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		balltftemp.gameObject.layer = 9;
		allballs[0]=ballrbtemp;
		this.ballfollower.GetComponent<ballfollower>().targetf=balltftemp;
		this.ballfollowerslower.GetComponent<ballfollowerslower>().targetfs=balltftemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		// The first three rows match the layout above except for tags. Row two holds 6 and 9, and
		// row three holds 2, 8 and 14, with tag 8 on the centre line.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5,1,randomspacez+0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="1";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[1]=ballrbtemp;
		nowinfocus=1;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx,1,randomspacez+0+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="6";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[6]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx,1,randomspacez+0-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="9";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[9]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx,1,randomspacez+0-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="2";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[2]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx,1,randomspacez+0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="8";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[8]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx,1,randomspacez+0+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="14";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[14]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		// Fourth row, at 5 + 3 * packdistx, uses odd multiples of packdisty: tags 10, 7, 15 and 5
		// at -3, -1, +1 and +3 times packdisty.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx,1,randomspacez+0-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="7";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[7]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx,1,randomspacez+0+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="15";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[15]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx,1,randomspacez+0-packdisty-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="10";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[10]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx,1,randomspacez+0+packdisty+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="5";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[5]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		// Fifth row, at 5 + 4 * packdistx, uses even multiples: tags 3, 11, 4, 12 and 13 at -4,
		// -2, 0, +2 and +4 times packdisty.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx+packdistx,1,randomspacez+0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="4";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[4]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx+packdistx,1,randomspacez+0-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="11";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[11]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx+packdistx,1,randomspacez+0+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="12";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[12]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx+packdistx,1,randomspacez+0-packdisty-packdisty-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="3";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[3]=ballrbtemp;
		randomspacex=Random.Range(-randomspace,randomspace);
		randomspacez=Random.Range(-randomspace,randomspace);
		randomspacex=0;
		randomspacez=0;
		ballprefabtemp = Instantiate(ballprefab,new Vector3(randomspacex+5+packdistx+packdistx+packdistx+packdistx,1,randomspacez+0+packdisty+packdisty+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="13";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[13]=ballrbtemp;


		// Score and break target colours are cleared for these game types. Game type 0 instead
		// sets only the break targets, to white.
		p1scoretargetcolor=Color.clear;
		p2scoretargetcolor=Color.clear;

		p1breaktargetcolor=Color.clear;
		p2breaktargetcolor=Color.clear;

	}




	// Game type 3 racks twenty-two balls: the same fifteen-ball triangle with its apex at x =
	// 4.95, plus tags 16 to 21 at fixed points.
	if (gametype==3)
	{
		totalnumberofballs=22;
		// The cue ball starts off the centre line, at z = -0.9, unlike the other game types.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(-5.1f,1,-0.9f), Quaternion.Euler(Vector3.forward));



		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		balltftemp.gameObject.layer = 9;
		allballs[0]=ballrbtemp;
		this.ballfollower.GetComponent<ballfollower>().targetf=balltftemp;
		this.ballfollowerslower.GetComponent<ballfollowerslower>().targetfs=balltftemp;
		nowinfocus=1;

		// The triangle rows, tags and z offsets repeat the game type 1 layout, shifted from x = 5
		// to x = 4.95.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f,1,0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="1";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[1]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx,1,0+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="6";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[6]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx,1,0-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="9";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[9]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx,1,0-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="2";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[2]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx,1,0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="8";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[8]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx,1,0+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="14";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[14]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx,1,0-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="7";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[7]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx,1,0+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="15";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[15]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx,1,0-packdisty-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="10";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[10]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx,1,0+packdisty+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="5";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[5]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx+packdistx,1,0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="4";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[4]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx+packdistx,1,0-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="11";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[11]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx+packdistx,1,0+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="12";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[12]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx+packdistx,1,0-packdisty-packdisty-packdisty-packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="3";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[3]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.95f+packdistx+packdistx+packdistx+packdistx,1,0+packdisty+packdisty+packdisty+packdisty), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="13";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[13]=ballrbtemp;

		// Tags 16, 17 and 18 sit in a line across the table at x = -5, at z = -1.72, 1.72 and 0.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(-5f,1,-1.72f), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="16";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[16]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(-5f,1,1.72f), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="17";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[17]=ballrbtemp;

		ballprefabtemp = Instantiate(ballprefab,new Vector3(-5f,1,0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="18";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[18]=ballrbtemp;

		// Tag 19 sits at the table origin, on the centre line.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(0,1,0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="19";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[19]=ballrbtemp;

		// Tag 20 sits on the centre line at x = 4.545, 0.405 short of the apex ball at 4.95.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(4.545f,1,0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="20";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[20]=ballrbtemp;

		// Tag 21 sits on the centre line at x = 8.6, beyond the triangle. This completes indices 0
		// to 21 of allballs.
		ballprefabtemp = Instantiate(ballprefab,new Vector3(8.6f,1,0), Quaternion.Euler(Vector3.forward));
		ballprefabtemp.tag="21";
		balltftemp = ballprefabtemp.transform.Find("newball1");
		ballrbtemp = balltftemp.GetComponent<Rigidbody>();
		allballs[21]=ballrbtemp;


	}







}
}
