/*
 * Runs the main menu: it loads settings from the persistent varholder object, lets the user cycle
 * them and starts the game. Start reads each value from varholderscript and calls the matching
 * changed method. Each of those methods updates its label or effect and writes the value back to
 * PlayerPrefs and varholderscript, keeping both in step with the screen. mainbuttonclick maps
 * button codes onto the same methods after cycling a value. Start parks the panels, play button
 * and camera off position, and Update eases them in. startgame reverses that and loads scene 2.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.EventSystems; 
using UnityEngine.SceneManagement; 
using UnityStandardAssets.ImageEffects; 

[System.Serializable]
public class menucreencamscript : MonoBehaviour {

	public AudioSource ballhitsound;
	public AudioSource pocketsound;

	public int platform;

	public Sprite[] playerfaces;
	public Image faceimage;

	public int balltrails;

	public string[] cuenames;

	/// <summary>
	/// Becomes 1 once any panel is opened; until then the timed auto-open in Update can fire and
	/// non-start clicks play no hit sound.
	/// </summary>
	public int hasslid;
	/// <summary>
	/// When 1, Start raises both cue limits to 14, and the ranking label adds it to the opponent
	/// number.
	/// </summary>
	public int ischamp;
	public GameObject cueistlogo;
	public GameObject playbutton;
	public Vector3 playbuttonpos;
	public Vector3 playbuttonpos2;
	public GameObject[] buttons;
	public Text[] texts;

	/// <summary>
	/// changecue wraps the cue index back to 0 once it reaches this count.
	/// </summary>
	public int p1maxcue;
	public int p2maxcue;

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

	public int gametype;
	public int breaktype;
	public int smoothtype;
	public int bloomtype;
	public int vignettetype;
	public int usingvr;
	public int usingtilt;
	public int usingmfi;
	public int usemotion;
	public int usetilt;
	public float usereverse;
	public Slider[] sliders;

	public int p1currentcue;
	public int p2currentcue;
	public int playtype;
	public int threefoultype;

	public int woodtex;
	public int metaltex;
	public int cushiontex;
	public int slatetex;

	public Renderer[] poolshafts;
	public Material[] poolshaftmaterials;
	public Renderer[] poolmiddles;
	public Material[] poolmiddlematerials;
	public Renderer[] pooltips;
	public Material[] pooltipmaterials;
	public int[] poolcuetypes;

	public InputField[] ifield;

	/// <summary>
	/// Option panels indexed by button code minus one; Start parks the first eight 2000 units right
	/// of the first panel's rest position and hides them.
	/// </summary>
	public GameObject[] slidingpanels;

	public Vector3 centerpoint;





	public Vector3 startpos;
	public Vector3 startpos2;
	public Vector3 slidestartpos;

	/// <summary>
	/// Button code of the open panel, or 0 when none is open; Update eases panel slidein-1 toward
	/// slidestartpos.
	/// </summary>
	public int slidein;

	public GameObject mainpanel;

	public Button startbutton;
	/// <summary>
	/// 0 while the menu eases into view, 1 after startgame, which switches Update to the exit
	/// animation.
	/// </summary>
	public int toshrink;
	public Vector3 fullsize;
	
	/// <summary>
	/// Frames since Start, capped at 200; it delays the entry animation by 40 frames and triggers
	/// the auto-open at 130.
	/// </summary>
	public int counter;

		public GameObject varholder;
		public float usersensitivity;
		public float userdeadzone;


		
		public virtual void  Start (){

		// Found by name; without it the else branch loads scene 0 instead of reading settings.
		varholder= GameObject.Find("varholder");
		if(varholder!= null)
		{
			// cpuorder is indexed with p1nextplayer - 1, so p1nextplayer counts from 1.
			faceimage.sprite=playerfaces[(varholder.GetComponent<varholderscript>().cpuorder[varholder.GetComponent<varholderscript>().p1nextplayer-1])];
			faceimage.gameObject.SetActive(false);
			
			p1maxcue = varholder.GetComponent<varholderscript>().p1maxcue;
			p2maxcue = varholder.GetComponent<varholderscript>().p2maxcue;

			ischamp=varholder.GetComponent<varholderscript>().ischamp;

			platform=varholder.GetComponent<varholderscript>().platform;
			// Champion status sets 14 cues per player, whatever limits varholder stored.
			if(ischamp==1)
			{
				p1maxcue=14;
				p2maxcue=14;
			}
			balltrails=varholder.GetComponent<varholderscript>().balltrails;
			usersensitivity=varholder.GetComponent<varholderscript>().usersensitivity;
			userdeadzone=varholder.GetComponent<varholderscript>().userdeadzone;
			usingtilt=varholder.GetComponent<varholderscript>().usingtilt;

			usereverse=varholder.GetComponent<varholderscript>().usereverse;
			usingmfi=varholder.GetComponent<varholderscript>().usingmfi;

			cushiontex=varholder.GetComponent<varholderscript>().cushiontex;
			woodtex=varholder.GetComponent<varholderscript>().woodtex;
			metaltex=varholder.GetComponent<varholderscript>().metaltex;
			threefoultype=varholder.GetComponent<varholderscript>().threefoultype;
			usingvr=varholder.GetComponent<varholderscript>().usingvr;

			breaktype=varholder.GetComponent<varholderscript>().breaktype;

			smoothtype=varholder.GetComponent<varholderscript>().smoothtype;

			bloomtype=varholder.GetComponent<varholderscript>().bloomtype;
			
			vignettetype=varholder.GetComponent<varholderscript>().vignettetype;
			
			playtype=varholder.GetComponent<varholderscript>().playtype;

			gametype=varholder.GetComponent<varholderscript>().gametype;

			// Each call shows the value just read and writes it straight back to PlayerPrefs and
			// varholderscript.
			gametypechanged();
			playtypechanged();
			breaktypechanged();
			threefoultypechanged();
			
			smoothtypechanged();
			
			bloomtypechanged();
			
			vignettetypechanged();

			usingvrchanged();
			cushiontexchanged();
			woodtexchanged();
			metaltexchanged();

			usingmfichanged();
			usereversechanged();
			usingtiltchanged();
			balltrailschanged();

			// Slider 0 is the dead zone and slider 1 the sensitivity, matching userdeadzonechanged
			// and usersensitivitychanged.
			sliders[0].value=userdeadzone;
			sliders[1].value=usersensitivity;

			ifield[0].placeholder.GetComponent<Text>().text="  P1 : "+varholder.GetComponent<varholderscript>().p1name;
			ifield[1].placeholder.GetComponent<Text>().text="  P2 : "+varholder.GetComponent<varholderscript>().p2name;

			setcues();

			}else{
			

			SceneManager.LoadScene(0, LoadSceneMode.Single);
		}
		
		counter=0;
		
		// Every panel shares the first panel's rest position as its slide-in target.
		slidestartpos=slidingpanels[0].transform.localPosition;
		for(int i=0; i<8; i+=1)
		{
			slidingpanels[i].transform.localPosition= new Vector3(slidestartpos.x+2000,slidestartpos.y,slidestartpos.z);
			slidingpanels[i].gameObject.SetActive(false);
		}

		// Keeps the play button's rest spot and a spot 1000 units lower, then starts the button at
		// the lower one.
		playbuttonpos=new Vector3(playbutton.transform.localPosition.x, playbutton.transform.localPosition.y, playbutton.transform.localPosition.z);
		playbuttonpos2=new Vector3(playbutton.transform.localPosition.x, playbutton.transform.localPosition.y-1000, playbutton.transform.localPosition.z);

		playbutton.transform.localPosition= new Vector3(playbutton.transform.localPosition.x, playbutton.transform.localPosition.y-1000, playbutton.transform.localPosition.z);

		// The camera's rest position goes in startpos; the camera is then raised 80 units, and
		// that raised spot becomes startpos2, the exit target.
		startpos=transform.localPosition;
	
		transform.localPosition= new Vector3(transform.localPosition.x, transform.localPosition.y+80, transform.localPosition.z);
		startpos2=transform.localPosition;
	
		toshrink=0;
		fullsize=new Vector3(mainpanel.transform.localScale.x, mainpanel.transform.localScale.y, mainpanel.transform.localScale.z);
		// Starts at zero scale; Update grows it back to fullsize.
		mainpanel.transform.localScale= new Vector3(0,0,0);

		// After 1.5 seconds the start button is selected, so keyboard or controller navigation
		// begins there.
		Invoke("startinput", 1.5f );

	
	}
	
	
	public virtual void  Update (){
	
		// Moves the open panel 10 percent of its remaining distance each frame, so it slows as it
		// nears slidestartpos.
		if(slidein>0)slidingpanels[slidein-1].transform.localPosition=Vector3.Lerp(slidingpanels[slidein-1].transform.localPosition,slidestartpos,.1f);

		// Nothing else animates until 40 frames have passed.
		if(counter<40)counter+=1;else{


			if(counter<200)counter+=1;

			// counter passes 130 only once, so panel 1 opens at most once, and only if the user
			// has not opened a panel.
			if(counter==130&&hasslid!=1)mainbuttonclick(1);



			// Exit animation: the play button drops, the main panel shrinks to nothing and the
			// camera moves up toward startpos2.
			if(toshrink==1)
			{


				playbutton.transform.localPosition= Vector3.Lerp(playbutton.transform.localPosition,playbuttonpos2,.02f);

				mainpanel.transform.localScale= Vector3.Lerp(mainpanel.transform.localScale,new Vector3(0,0,0),.2f);
				transform.localPosition= Vector3.Lerp(transform.localPosition,startpos2,.02f);


			}else{

				// Entry animation: the camera, play button and main panel ease back to the rest
				// values saved in Start.
				transform.localPosition= Vector3.Lerp(transform.localPosition,startpos,.02f);

								playbutton.transform.localPosition= Vector3.Lerp(playbutton.transform.localPosition,playbuttonpos,.04f);

				mainpanel.transform.localScale= Vector3.Lerp(mainpanel.transform.localScale,fullsize,.1f);

				
			}
			
			}
			
		
		
	}



	public virtual void  startinput (){

		GameObject uisystem;
		uisystem=GameObject.Find("EventSystem");
		
		uisystem.GetComponent<EventSystem>().SetSelectedGameObject(startbutton.gameObject);



	}

	public virtual void  usersensitivitychanged (){

		// Called when slider 1 changes; the new value goes to PlayerPrefs and varholderscript.
		usersensitivity=sliders[1].value;
		PlayerPrefs.SetFloat("usersensitivity", usersensitivity);	
		varholder.GetComponent<varholderscript>().usersensitivity=usersensitivity;

	}
	
	public virtual void  userdeadzonechanged (){

		userdeadzone=sliders[0].value;
		PlayerPrefs.SetFloat("userdeadzone", userdeadzone);	
		varholder.GetComponent<varholderscript>().userdeadzone=userdeadzone;

	}


	/// <summary>
	/// usereverse is a float but only ever 0 or 1 here, and is saved with SetFloat.
	/// </summary>
	public virtual void  usereversechanged (){
		if(usereverse==0) texts[11].text="Invert Input : Off";
		if(usereverse==1) texts[11].text="Invert Input : On";

		PlayerPrefs.SetFloat("usereverse", usereverse);	
		varholder.GetComponent<varholderscript>().usereverse=usereverse;
	}

	public virtual void  balltrailschanged (){
		if(balltrails==0) texts[17].text="Ball Trails : Off";
		if(balltrails==1) texts[17].text="Ball Trails : On";

		PlayerPrefs.SetInt("balltrails", balltrails);	
		varholder.GetComponent<varholderscript>().balltrails=balltrails;
	}

	
	public virtual void  usingtiltchanged (){
		if(usingtilt==0) texts[12].text="Tilt to Aim : Off";
		if(usingtilt==1) texts[12].text="Tilt to Aim : On";
		
		PlayerPrefs.SetInt("usingtilt", usingtilt);	
		varholder.GetComponent<varholderscript>().usingtilt=usingtilt;
	}

	
	public virtual void  usingmfichanged (){
		if(usingmfi==0) texts[10].text="Use Controller : Off";
		if(usingmfi==1) texts[10].text="Use Controller : On";
		
		PlayerPrefs.SetInt("usingmfi", usingmfi);	
		varholder.GetComponent<varholderscript>().usingmfi=usingmfi;
	}
	
	public virtual void  usingvrchanged (){
		if(usingvr==0)
		{
			texts[9].text="VR Mode : Off";
			// Text 16 is shown only while VR mode is on.
			texts[16].gameObject.SetActive(false);
		} 
		if(usingvr==1)
		{
			texts[9].text="VR Mode : On";
			texts[16].gameObject.SetActive(true);
		} 


		PlayerPrefs.SetInt("usingvr", usingvr);	
		varholder.GetComponent<varholderscript>().usingvr=usingvr;
	}
	
	
	public virtual void  vignettetypechanged (){
		if(vignettetype==0){
			texts[8].text="Vignette : Off";
			// Toggles the vignette effect on this camera object to match the setting.
			GetComponent<VignetteAndChromaticAberration>().enabled = false;
		}
		if(vignettetype==1){
			texts[8].text="Vignette : On";
			GetComponent<VignetteAndChromaticAberration>().enabled = true;
		}


				PlayerPrefs.SetInt("vignettetype", vignettetype);	
				varholder.GetComponent<varholderscript>().vignettetype=vignettetype;
	}


	
	public virtual void  bloomtypechanged (){
		if(bloomtype==0){
			texts[7].text="Bloom : Off";
			GetComponent<BloomOptimized>().enabled = false;
		}
		if(bloomtype==1){
			texts[7].text="Bloom : On";
			GetComponent<BloomOptimized>().enabled = true;
		}

				PlayerPrefs.SetInt("bloomtype", bloomtype);	
				varholder.GetComponent<varholderscript>().bloomtype=bloomtype;
	}


	
	public virtual void  smoothtypechanged (){
			// smoothtype runs from 1 to 4, mapping to anti-aliasing sample counts 0, 2, 4 and 8; 0
			// leaves both the label and the quality setting unchanged.
			if(smoothtype==1){
				texts[6].text="Smoothing : Off";
				QualitySettings.antiAliasing=0;
			}
			if(smoothtype==2){
				texts[6].text="Smoothing : 2x";
				QualitySettings.antiAliasing=2;
			}
			if(smoothtype==3){
				texts[6].text="Smoothing : 4x";
				QualitySettings.antiAliasing=4;
			}
			if(smoothtype==4){
				texts[6].text="Smoothing : 8x";
				QualitySettings.antiAliasing=8;
			}
		PlayerPrefs.SetInt("smoothtype", smoothtype);	
	
				varholder.GetComponent<varholderscript>().smoothtype=smoothtype;
	}
		



	public virtual void  gametypechanged (){
		// buttons[0] is visible only for gametype 0.
		if(gametype==0){
			texts[0].text="Game : 9 Ball";
			texts[1].text="9 Ball";
			buttons[0].gameObject.SetActive(true);
		}
		else
			buttons[0].gameObject.SetActive(false);

		if(gametype==1){
			texts[0].text="Game : 8 Ball";
			texts[1].text="8 Ball";
		}
			
		if(gametype==2){
			texts[0].text="Game : UK 8 Ball";
			texts[1].text="UK 8 Ball";
		}
			
		if(gametype==3){
			texts[0].text="Game : Snooker";
			texts[1].text="Snooker";
		}	

		varholder.GetComponent<varholderscript>().gametype=gametype;
		PlayerPrefs.SetInt("gametype", gametype);


	}


	

	public virtual void breaktypechanged (){
		// mainbuttonclick cycles 0 to 2, so 3 arrives only through Start.
		if(breaktype==0)texts[4].text="Break : Random";
		if(breaktype==1)texts[4].text="Break : Winner";
		if(breaktype==2)texts[4].text="Break : Loser";
		if(breaktype==3)texts[4].text="P1 Ranking Match";

		varholder.GetComponent<varholderscript>().breaktype=breaktype;
		PlayerPrefs.SetInt("breaktype", breaktype);	


	}
	
	
	public virtual void threefoultypechanged (){
		// mainbuttonclick cycles only 0 and 1.
		if(threefoultype==0)texts[5].text="3 Foul Forfeit Rule : Off";
		if(threefoultype==1)texts[5].text="3 Foul Forfeit Rule : On";
		if(threefoultype==2)texts[5].text="Break : Loser";
		if(threefoultype==3)texts[5].text="P1 Ranking Match";

		varholder.GetComponent<varholderscript>().threefoultype=threefoultype;
		PlayerPrefs.SetInt("threefoultype", threefoultype);	


	}
	
	


	public virtual void  playtypechanged (){
		if(playtype==0)
		{
			texts[2].text="CPU vs CPU Demo";
			texts[3].text="CPU vs CPU Demo";
			texts[15].text=" ";
			faceimage.gameObject.SetActive(false);
		}
		if(playtype==1)
		{
			texts[2].text="P1 vs CPU";
			texts[3].text="P1 vs CPU";
			texts[15].text=" ";
			faceimage.gameObject.SetActive(false);
		}
		if(playtype==2)
		{
			texts[2].text="P1 vs P2";
			texts[3].text="P1 vs P2";
			texts[15].text=" ";
			faceimage.gameObject.SetActive(false);
		}
		
		if(playtype==3)
		{
			texts[2].text="P1 Ranking Match";
			texts[3].text="P1 Ranking Match";
			// Shows opponent number p1nextplayer + ischamp and the name at cpuorder[p1nextplayer -
			// 1], the same index Start uses for the face sprite.
			texts[15].text="Next Opponent :     #"+(varholder.GetComponent<varholderscript>().p1nextplayer+ischamp)+"  "+varholder.GetComponent<varholderscript>().cpunames[varholder.GetComponent<varholderscript>().cpuorder[varholder.GetComponent<varholderscript>().p1nextplayer-1]];
			faceimage.gameObject.SetActive(true);
		}
	
		varholder.GetComponent<varholderscript>().playtype=playtype;
		PlayerPrefs.SetInt("playtype", playtype);	


	}
	
	


	
	public virtual void  p1namechanged ( int plr  ){
			
			// plr selects the field and player, 0 for P1 and 1 for P2; names shorter than two
			// characters are ignored and the stored name stays.
			if(ifield[plr].text.Length>1)
			{

				
				if(plr==0)
				{
					varholder.GetComponent<varholderscript>().p1name=ifield[plr].text;
					PlayerPrefs.SetString("p1name", ifield[plr].text);	
					
				}
				if(plr==1){
					varholder.GetComponent<varholderscript>().p2name=ifield[plr].text;
					PlayerPrefs.SetString("p2name", ifield[plr].text);	
					
				}
				
			}

	}
	
	
	
	public virtual void  p2namechanged ( System.String plr  ){
		
	}
	
	
	
	
	/// <summary>
	/// Dispatches one code per menu button. 0 starts the game and 1 to 9 open a panel. 11 to 14
	/// cycle game rules, 21 to 25 graphics, and 31, 32 and 36 input. 53 and 54 change cues and 61
	/// to 64 change table textures. Each toggle adds one, wraps to its low end and calls its
	/// changed method.
	/// </summary>
	public virtual void  mainbuttonclick ( int butt  ){
		
			if(butt==0){

				pocketsound.Play();
				
				cueistlogo.GetComponent<cueistlogoscript>().direction=1;
				
				if(slidein>0)slidingpanels[slidein-1].gameObject.SetActive(false);
				startgame();
				
			}else{
				// Codes above 0 play the hit sound only after a panel has been opened, so the
				// automatic first open is silent.
				if(hasslid==1)
				ballhitsound.Play();
			}
			
			if(butt>0&&butt<10){
				
				hasslid=1;
				
				// Closes the previous panel and parks it off to the right again, so only one panel
				// shows and each new one slides in.
				if(slidein>0)
				{
					slidingpanels[slidein-1].gameObject.SetActive(false);
					slidingpanels[slidein-1].transform.localPosition= new Vector3(slidestartpos.x+2000,slidestartpos.y,slidestartpos.z);
				}
				
				
				slidein=butt;
				// The new panel turns on at its parked position; Update slides it in.
				slidingpanels[slidein-1].gameObject.SetActive(true);
			}
			
			
			if(butt==53)changecue(0);
			if(butt==54)changecue(1);
			
			if(butt==11)
			{
				gametype+=1;
				if(gametype>3)gametype=0;
				gametypechanged();
			}
			if(butt==12)
			{
				playtype+=1;
				if(playtype>3)playtype=0;
				playtypechanged();
			}			
			if(butt==13)
			{
				breaktype+=1;
				
				if(breaktype>2)breaktype=0;
				breaktypechanged();
			}			
			if(butt==14)
			{
				threefoultype+=1;
				
				if(threefoultype>1)threefoultype=0;
				threefoultypechanged();
			}			

			if(butt==21)
			{
				smoothtype+=1;
				// Smoothing wraps back to 1, not 0.
				if(smoothtype>4)smoothtype=1;
				smoothtypechanged();
			}
			if(butt==22)
			{
				bloomtype+=1;
				if(bloomtype>1)bloomtype=0;				
				bloomtypechanged();
			}
			if(butt==23)
			{
				vignettetype+=1;
				if(vignettetype>1)vignettetype=0;
				vignettetypechanged();
			}
			
			if(butt==24)
			{
				usingvr+=1;
				if(usingvr>1)usingvr=0;
				usingvrchanged();
			}
			
			if(butt==25)
			{
				balltrails+=1;
				if(balltrails>1)balltrails=0;
				balltrailschanged();
			}
			
			if(butt==61)
			{
				
				cushiontex+=1;
				
				// Table textures wrap after 9, so each texture material array needs ten entries.
				if(cushiontex>9)cushiontex=0;
				
				cushiontexchanged();
				
			}
			if(butt==62)
			{
				
				woodtex+=1;
				
				if(woodtex>9)woodtex=0;
				
				woodtexchanged();
				
			}
			if(butt==63)
			{
				
				metaltex+=1;
				
				if(metaltex>9)metaltex=0;
				
				metaltexchanged();
				
			}
			
			
			if(butt==64)
			{
				
				// Integer Random.Range excludes its upper bound, giving 0 to 9 like the cycle
				// buttons.
				cushiontex=Random.Range(0,10);
				
				woodtex=Random.Range(0,10);
				
				metaltex=Random.Range(0,10);
				
				cushiontexchanged();
				woodtexchanged();
				metaltexchanged();
				
				
			}
			
			
			if(butt==31)
			{
				usingmfi+=1;
				
				if(usingmfi>1)usingmfi=0;
				
				usingmfichanged();
				
				
			}
			if(butt==32)
			{
				usereverse+=1;
				
				if(usereverse>1)usereverse=0;
				
				usereversechanged();
				
				
			}	
			
			
			if(butt==36)
			{
				usingtilt+=1;

				if(usingtilt>1)usingtilt=0;
				
				usingtiltchanged();
				
				
			}
		
	}
	
	
	
	public virtual void  metaltexchanged (){
		
			// Renderer.materials returns a copy, so the array is edited and then assigned back for
			// the change to show.
			Material[] mats0 = topmetal[0].materials;
			mats0[0] = topmetalmaterials[metaltex];
			topmetal[0].materials = mats0;
		
		varholder.GetComponent<varholderscript>().metaltex=metaltex;
		
		PlayerPrefs.SetInt("metaltex", metaltex);    
		
	}
	
	public virtual void  woodtexchanged (){
		
			// Both top wood renderers get the same material.
			Material[] mats0 = topwood[0].materials;
			mats0[0] = topwoodmaterials[woodtex];
			topwood[0].materials = mats0;
			Material[] mats1 = topwood[1].materials;
			mats1[0] = topwoodmaterials[woodtex];
			topwood[1].materials = mats1;
		
		varholder.GetComponent<varholderscript>().woodtex=woodtex;
		
		PlayerPrefs.SetInt("woodtex", woodtex);    
		
	}
	
	
	public virtual void  cushiontexchanged (){
		var i = 0;
		// The six cushion renderers and the slate share one index into two separate arrays, so
		// both arrays need the same length.
		while(i<6)
		{
				Material[] mats0 = rendcushions[i].materials;
				mats0[0] = rendcushionmaterials[cushiontex];
				rendcushions[i].materials = mats0;
			i++;
		}
		
			Material[] mats1 = rendslate[0].materials;
			mats1[0] = rendslatematerials[cushiontex];
			rendslate[0].materials = mats1;
		
		varholder.GetComponent<varholderscript>().cushiontex=cushiontex;

		PlayerPrefs.SetInt("cushiontex", cushiontex);    
		
	}
	
	
	
	
	/// <summary>
	/// Shows the saved cues on screen and on the two cue models; the loop's first pass uses P1's
	/// index, then swaps in P2's for the second pass.
	/// </summary>
	public virtual void  setcues (){
		
		

	int poolshaft =0;
	int poolmiddle =0;
	
	int rpoolshaft =0;
	int rpoolmiddle =0;
		
		// The stored cue index serves as the current menu position, the cuenames index and the
		// material index.
		p1currentcue=varholder.GetComponent<varholderscript>().p1cue;
		p2currentcue=varholder.GetComponent<varholderscript>().p2cue;
	
		
		texts[13].text="P1 Cue : "+cuenames[p1currentcue];
		texts[14].text="P2 Cue : "+cuenames[p2currentcue];

		
		poolshaft=varholder.GetComponent<varholderscript>().p1cue;
		poolmiddle=varholder.GetComponent<varholderscript>().p1cue;
		
		rpoolshaft=varholder.GetComponent<varholderscript>().p2cue;
		rpoolmiddle=varholder.GetComponent<varholderscript>().p2cue;
		
			

		
		var cueindex = 0;
		while(cueindex<2){
				
				Material[] shaftmaterials =poolshafts[cueindex].materials;
				shaftmaterials[0] = poolshaftmaterials[poolshaft];
				
				poolshafts[cueindex].materials=shaftmaterials;
				
				
				
				Material[] middlematerials =poolmiddles[cueindex].materials;
				middlematerials[0] = poolmiddlematerials[poolmiddle];
				
				poolmiddles[cueindex].materials=middlematerials;
				
				poolshaft=rpoolshaft;
				poolmiddle=rpoolmiddle;
			
			cueindex+=1;
		}
		
		
		
	}
	
	

	/// <summary>
	/// Advances one player's cue, with plr 0 for P1 and 1 for P2, and wraps to 0 at that player's
	/// max. Positions 0 to 3 map straight to materials. Higher positions map through cpuorder in
	/// reverse: position 4 uses 4 + cpuorder[9], and position 13 uses 4 + cpuorder[0].
	/// </summary>
	public virtual void  changecue ( int plr  ){
		int poolshaft = 0;
			int poolmiddle = 0;
		
		
		if(plr==0)
		{
			
			p1currentcue+=1;
			
			if(p1currentcue>p1maxcue-1)p1currentcue=0;
			
			
			poolshaft=p1currentcue;
			poolmiddle=p1currentcue;
			
			
			if(p1currentcue>3)
			{
				poolshaft=4+(varholder.GetComponent<varholderscript>().cpuorder[9-(p1currentcue-4)]);
				poolmiddle=4+(varholder.GetComponent<varholderscript>().cpuorder[9-(p1currentcue-4)]);		
			}

			
			
			texts[13].text="P1 Cue : "+cuenames[poolshaft];
			
		}
		
		if(plr==1)
		{
			p2currentcue+=1;
			
			if(p2currentcue>p2maxcue-1)p2currentcue=0;
			
			poolshaft=p2currentcue;
			poolmiddle=p2currentcue;
			
			
			if(p2currentcue>3)
			{
				poolshaft=4+(varholder.GetComponent<varholderscript>().cpuorder[9-(p2currentcue-4)]);
				poolmiddle=4+(varholder.GetComponent<varholderscript>().cpuorder[9-(p2currentcue-4)]);		
			}
			
			
			texts[14].text="P2 Cue : "+cuenames[poolshaft];
		}
		
		
			// Shaft and middle both take the same mapped index.
			Material[] mats0 = poolshafts[plr].materials;
			mats0[0] = poolshaftmaterials[poolshaft];
			poolshafts[plr].materials = mats0;
			
			Material[] mats1 = poolmiddles[plr].materials;
			mats1[0] = poolmiddlematerials[poolmiddle];
			poolmiddles[plr].materials = mats1;
		
		if(plr==0)
		{
			// The mapped material index is saved, not the menu position; setcues later reads it
			// back as the current cue.
			varholder.GetComponent<varholderscript>().p1cue=poolshaft;
			varholder.GetComponent<varholderscript>().p1cuemiddle=poolmiddle;
			
			PlayerPrefs.SetInt("p1cue", poolshaft);    
			PlayerPrefs.SetInt("p1cuemiddle", poolmiddle);
			
		}
		if(plr==1)
		{
			varholder.GetComponent<varholderscript>().p2cue=poolshaft;
			varholder.GetComponent<varholderscript>().p2cuemiddle=poolmiddle;
			
			PlayerPrefs.SetInt("p2cue", poolshaft);    
			PlayerPrefs.SetInt("p2cuemiddle", poolmiddle);
			
		}
	
	
	
	}
	
	
	public virtual void  startgame (){
		
		// Starts the exit animation, and loads scene 2 1.5 seconds later.
		toshrink=1;
		
		
		Invoke("loadnext", 1.5f );
		
	}
	
	public virtual void  loadnext (){
		
		
		SceneManager.LoadScene(2, LoadSceneMode.Single);
	}

	public virtual void  Main (){
	}

}
