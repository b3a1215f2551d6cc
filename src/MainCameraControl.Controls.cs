/*
 * Handles player input for the table camera controller: the pause menu and its settings, camera
 * cycling, placing and dropping the cue ball, and arming and firing shots by mouse or touch. Menu
 * handlers hide the pause canvas, clear the paused flag and change the scene's EventSystem. The
 * settings handlers write each value to the class field, to PlayerPrefs and to the varholderscript
 * component, so all three agree. Pointer handlers arm a shot on press (abouttohit) and fire it on
 * release, only while gamestage is 5 and cantakeashot is 1. SetupLegalBalls rebuilds which ball
 * numbers may be hit or potted for the current game type. LateUpdate eases the camera rig toward
 * its zoom and swivel targets every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class maincameracontrol : MonoBehaviour
{
	public virtual void showmenu()
	{
		// Toggles the pause canvas for the current layout. Closing clears paused and turns
		// keyboard or pad navigation off. Opening turns navigation on, selects that layout's first
		// control, and loads the stored settings into the widgets.
		if(pausecanvas[currentpausecanvas].enabled == true)
		{
			pausecanvas[currentpausecanvas].enabled = false;
			paused = 0;
			var evtSys = GameObject.Find("EventSystem");
			evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
		}
		else
		{
			pausecanvas[currentpausecanvas].enabled = true;
			var evtSys = GameObject.Find("EventSystem");
			evtSys.GetComponent<EventSystem>().sendNavigationEvents=true;
			evtSys.GetComponent<EventSystem>().SetSelectedGameObject(pausefirstobject[currentpausecanvas]);
			// Slider.value and Toggle.isOn setters raise onValueChanged when the value actually
			// changes, so any listeners run during this sync.
			sensitivityslider[currentpausecanvas].value = usersensitivity;
			deadzoneslider[currentpausecanvas].value = userdeadzone;
			if(usingtilt == 1)usetilttoggle[currentpausecanvas].isOn = true; else usetilttoggle[currentpausecanvas].isOn = false;
			if(usemotion == 1)usemotiontoggle[currentpausecanvas].isOn = true; else usemotiontoggle[currentpausecanvas].isOn = false;
			// Reverse is stored at run time as a sign multiplier: -1 means reversed and 1 means
			// normal, so the toggle shows on only for -1.
			if(usereverse == -1)usereversetoggle[currentpausecanvas].isOn = true; else usereversetoggle[currentpausecanvas].isOn = false;
		}
	}
	public virtual void menuresumepushed()
	{
		// Each of the following menu handlers closes the menu the same way as the close branch of
		// showmenu.
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
	}
	public virtual void menujumppushed()
	{
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
	}
	public virtual void menumassepushed()
	{
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
	}	
	public virtual void menunormalpushed()
	{
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
	}
	public virtual void menuchangecamerapushed()
	{
	}
	public virtual void menuchangeballpushed()
	{
	}
	public virtual void menurerackpushed()
	{
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
	}
	public virtual void menumovecueballpushed()
	{
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
	}
	public virtual void menuresignpushed()
	{
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		evtSys.GetComponent<EventSystem>().sendNavigationEvents=false;
		// Resigning is only handled on a human turn, where iscpushot is 0.
		if(iscpushot==0)
		{
			// When currentplayer is 1, p1frames and the player-one name get the win; when it is 0,
			// player two gets them.
			if(currentplayer == 1)
			{
				p1frames++;
				foultext[usingvr].text = p1nametext[usingvr].text.ToUpper() + " WINS";
			}
			if(currentplayer == 0)
			{
				p2frames++;
				foultext[usingvr].text = p2nametext[usingvr].text.ToUpper() + " WINS";
			}
			framestext[usingvr].text = "Frames\n"+p1frames+"  -  "+p2frames;
			foultext[usingvr].color = Color.white;
			// Both cue holders get Takingshot, the same message sent when a shot is fired, and the
			// spin and jump controls are hidden as they are for a shot.
			cuemodelholder.SendMessage("Takingshot",.1f);
			cpucuemodelholder.SendMessage("Takingshot",.1f);
			spinimages[0].color = Color.clear;
			spinimages[1].color = Color.clear;
			spinimages[2].color = Color.clear;
			spinimages[0].gameObject.active=false;
			jumpbuttons[0].gameObject.active=false;
			jumpbuttons[1].gameObject.active=false;
			jumpbuttons[2].gameObject.active=false;
			jumpbuttons[3].gameObject.active=false;
			jumpbuttons[4].gameObject.active=false;
			jumpbuttons[5].gameObject.active=false;
			jumpbuttons[6].gameObject.active=false;
			jumpbuttons[7].gameObject.active=false;
			jumpbuttons[8].gameObject.active=false;
			jumpbuttons[9].gameObject.active=false;	
			gamestagetimer=0;
			// Moves the game to stage 21 with its timer reset, then starts the fireworks.
			gamestage=21;
			loopfireworks();
		}	
	}
	public virtual void menuexitpushed()
	{
		pausecanvas[currentpausecanvas].enabled = false;
		paused = 0;
		var evtSys = GameObject.Find("EventSystem");
		// Unlike the other handlers, this turns off the whole EventSystem component, not just
		// navigation events, so UI input stops until something enables it again.
		evtSys.GetComponent<EventSystem>().enabled=false;
	}
	public virtual void menuusemotionchanged()
	{
		// Persisted as an int, 1 for on and 0 for off, under the same key that varholderscript
		// mirrors.
		if(usemotiontoggle[currentpausecanvas].isOn==true)usemotion = 1; else usemotion = 0;
		PlayerPrefs.SetInt("usemotion",usemotion);
		varholder.GetComponent<varholderscript>().usemotion = usemotion;
	}
	public virtual void menuusetiltchanged()
	{
		if(usetilttoggle[currentpausecanvas].isOn==true)usingtilt = 1; else usingtilt = 0;
		PlayerPrefs.SetInt("usingtilt",usingtilt);
		varholder.GetComponent<varholderscript>().usingtilt = usingtilt;
	}
	public virtual void menureversecontrolschanged()
	{
		// The run-time field and the stored value use different encodings. Toggle on gives
		// usereverse -1, but PlayerPrefs and varholder get 1. Toggle off gives usereverse 1, but
		// the stored value is 0.
		if(usereversetoggle[currentpausecanvas].isOn==true){usereverse = -1;PlayerPrefs.SetFloat("usereverse",1);varholder.GetComponent<varholderscript>().usereverse = 1;}else{usereverse = 1;PlayerPrefs.SetFloat("usereverse",0);varholder.GetComponent<varholderscript>().usereverse = 0;}
	}
	public virtual void menusensitivitychanged()
	{
		// Reads from the slider of the active pause layout, so currentpausecanvas must point at
		// the canvas whose slider raised the event.
		usersensitivity = sensitivityslider[currentpausecanvas].value;
		PlayerPrefs.SetFloat("usersensitivity",usersensitivity);
		varholder.GetComponent<varholderscript>().usersensitivity = usersensitivity;
	}
	public virtual void menudeadzonechanged()
	{
		userdeadzone = deadzoneslider[currentpausecanvas].value;
		PlayerPrefs.SetFloat("userdeadzone",userdeadzone);
		varholder.GetComponent<varholderscript>().userdeadzone = userdeadzone;
	}
	public virtual void camerabuttonpushed()
	{
		// Camera cycling only happens outside VR.
		if(usingvr==0)
		{
			// Cycles 1 to 5 and wraps, for example 5 becomes 6, which resets to 1. Every view
			// renders through rovingcamera; thiscamera is only disabled here.
			nextcamera++;if(nextcamera>5)nextcamera=1;
			if(nextcamera==1)
			{
				// View 1 resets the swivel multiplier and the smoothing values that the roving
				// camera motion uses.
				manualswiveloffsetmulti = .95f;
				currentcamera=1;
				thiscamera.enabled=false;
				rovingcamera.enabled=true;
				// The canvases are pointed at the active camera so that screen-space-camera UI
				// keeps drawing and receiving clicks through it.
				maincanvas.worldCamera=rovingcamera;
				pausecanvas[currentpausecanvas].worldCamera=rovingcamera;
				camsmoother=.05f;
				camsmoothercount=0;
			}
			if(nextcamera==2)
			{
				// When leaving view 1, the roving camera first jumps to thiscamera's pose. It then
				// eases toward the preset target, camerapositions[0] here and indexes 1 to 3 for
				// views 3 to 5.
				if(currentcamera==1)
				{
					rovingcamera.transform.position=thiscamera.transform.position;
					rovingcamera.transform.rotation=thiscamera.transform.rotation;
				}
				thiscamera.enabled=false;
				rovingcamera.enabled=true;
				rovingcameratarget.transform.position=camerapositions[0].transform.position;
				rovingcameratarget.transform.rotation=camerapositions[0].transform.rotation;
				maincanvas.worldCamera=rovingcamera;
				pausecanvas[currentpausecanvas].worldCamera=rovingcamera;
				currentcamera=2;	
			}
			if(nextcamera==3)
			{
				if(currentcamera==1)
				{
					rovingcamera.transform.position=thiscamera.transform.position;
					rovingcamera.transform.rotation=thiscamera.transform.rotation;
				}
				thiscamera.enabled=false;
				rovingcamera.enabled=true;
				rovingcameratarget.transform.position=camerapositions[1].transform.position;
				rovingcameratarget.transform.rotation=camerapositions[1].transform.rotation;
				maincanvas.worldCamera=rovingcamera;	
				pausecanvas[currentpausecanvas].worldCamera=rovingcamera;
				currentcamera=3;
			}
			if(nextcamera==4)
			{
				if(currentcamera==1)
				{
					rovingcamera.transform.position=thiscamera.transform.position;
					rovingcamera.transform.rotation=thiscamera.transform.rotation;
				}
				thiscamera.enabled=false;
				rovingcamera.enabled=true;
				rovingcameratarget.transform.position=camerapositions[2].transform.position;
				rovingcameratarget.transform.rotation=camerapositions[2].transform.rotation;
				maincanvas.worldCamera=rovingcamera;	
				pausecanvas[currentpausecanvas].worldCamera=rovingcamera;
				currentcamera=4;	
			}
			if(nextcamera==5)
			{
				if(currentcamera==1)
				{
					rovingcamera.transform.position=thiscamera.transform.position;
					rovingcamera.transform.rotation=thiscamera.transform.rotation;
				}
				thiscamera.enabled=false;
				rovingcamera.enabled=true;
				rovingcameratarget.transform.position=camerapositions[3].transform.position;
				rovingcameratarget.transform.rotation=camerapositions[3].transform.rotation;
				maincanvas.worldCamera=rovingcamera;	
				pausecanvas[currentpausecanvas].worldCamera=rovingcamera;
				currentcamera=5;
			}
		}
	}
	public virtual void dropbuttonpushed()
	{
		// Stage 3 is cue-ball placement. The drop is refused while ball 0 is closer than
		// safedisttodrop to any other ball.
		if(gamestage==3)
		{
			var foulno =1;
			// Checks every ball from index 1 upward. One blocking ball is enough to cancel the
			// drop, though the loop keeps going and rewrites the same message.
			for(var i=1;i<totalnumberofballs;i++)
			{
				var tballdist = Vector3.Distance(allballs[0].position,allballs[i].position);
				if(tballdist<safedisttodrop)
				{
					foulno =0;
					foultext[usingvr].text = "B       L       O       C       K       E       D";foultext[usingvr].color = Color.white;
				}
			}
			if(foulno==1)
			{
				gamestagetimer=0;
				// The drop succeeded: move to stage 4, hide the placement arrows and clear their
				// held flags so the ball stops moving, then tell ball 0 to drop.
				gamestage=4;
				arrowholder.gameObject.active = false;
				arrowdropholder.gameObject.active = false;
				arrowup=0;
				arrowdown=0;
				arrowleft=0;
				arrowright=0;
				allballs[0].SendMessage("Dropball",.1f);	
			}
		}
	}
	/// <summary>
	/// Press and release pairs for the on-screen arrows. Each flag stays 1 while its button is held
	/// and is read elsewhere to move the ball.
	/// </summary>
	public virtual void arrowdowndown(){arrowdown=1;}
	public virtual void arrowdownup(){arrowdown=0;}
	public virtual void arrowupdown(){arrowup=1;}
	public virtual void arrowupup(){arrowup=0;}
	public virtual void arrowleftdown(){arrowleft=1;}	
	public virtual void arrowleftup(){arrowleft=0;}
	public virtual void arrowrightdown(){arrowright=1;}
	public virtual void arrowrightup(){arrowright=0;}
	public virtual void pointerdownonbackground()
	{
		// Set on every press and cleared on release, so swivel dragging follows the pointer even
		// when the platform branch below is skipped.
		viewcantouchswivel=1;
		// Mouse path, where plat is 2. It is ignored while the pause menu is visible or the right
		// button is held.
		if(plat==2 && !pausecanvas[currentpausecanvas].enabled && !Input.GetMouseButton(1))
		{
			if(cantakeashot==1 && gamestage ==5)
			{
				// Arms the shot; it fires only in pointeruponbackground. Meanwhile the cue holder
				// is sent Slowitdown with 0.8.
				abouttohit=1;
				cuemodelholder.SendMessage("Slowitdown",.8f);
			}
			if(gamestage==3)
			{
				var foulno =1;
				for(var i=1;i<totalnumberofballs;i++)
				{
					var tballdist = Vector3.Distance(allballs[0].position,allballs[i].position);
					if(tballdist<safedisttodrop)
					{
						foulno =0;
						foultext[usingvr].text = "B       L       O       C       K       E       D";foultext[usingvr].color = Color.white;
					}
				}
				if(foulno==1)
				{
					gamestagetimer=0;
					gamestage=4;
					allballs[0].SendMessage("Dropball",.1f);	
					arrowholder.gameObject.active = false;
					arrowdropholder.gameObject.active = false;
					arrowup=0;
					arrowdown=0;
					arrowleft=0;
					arrowright=0;
				}
			}
		}
	}
	public virtual void pointeruponbackground()
	{
		viewcantouchswivel=0;
		// Fires only if a press armed the shot. abouttohit is cleared first, so one press can fire
		// at most one shot, and the stage and cantakeashot are checked again at release.
		if(plat==2 && abouttohit==1)
		{
			abouttohit=0;
			if(cantakeashot==1 && gamestage ==5)
			{
				// The shot sequence: notify the cue, hide the spin indicator and all ten jump
				// buttons, then takeashot().
				cuemodelholder.SendMessage("Takingshot",.1f);
				spinimages[0].color = Color.clear;
				spinimages[1].color = Color.clear;
				spinimages[2].color = Color.clear;
				spinimages[0].gameObject.active=false;
				jumpbuttons[0].gameObject.active=false;
				jumpbuttons[1].gameObject.active=false;
				jumpbuttons[2].gameObject.active=false;
				jumpbuttons[3].gameObject.active=false;
				jumpbuttons[4].gameObject.active=false;
				jumpbuttons[5].gameObject.active=false;
				jumpbuttons[6].gameObject.active=false;
				jumpbuttons[7].gameObject.active=false;
				jumpbuttons[8].gameObject.active=false;
				jumpbuttons[9].gameObject.active=false;	
				takeashot();
			}
		}
	}
	public virtual void pointermovedonbackground()
	{
	}
	public virtual void pointerdownonball()
	{
		// The touch path. Without touch, the press is handled as a background press.
		if(usingtouch==1)
		{
			if(cantakeashot==1 && gamestage ==5)
			{
				abouttohit=1;
				cuemodelholder.SendMessage("Slowitdown",.8f);
			}		
			if(gamestage==5)
			{
				float mousex=0;
				float mousey=0;
				float shortestdist = 50000;
				var hittouch=50;
				// Chooses the touch nearest the spin-ball image that lies inside its circle. Only
				// touches that have just begun or are held still count.
				for(var i=0;i<Input.touches.Length;i++)
				{
					if(Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Stationary)
					{
						var tdisttohitpointbutton = Vector2.Distance(Input.touches[i].position,tchballcentre);
						// GetWorldCorners fills corners in the order bottom-left, top-left,
						// top-right, bottom-right, so corners 1 and 3 are opposite corners.
						// Overlay canvases need a null camera for the screen projection.
						spinimages[0].rectTransform.GetWorldCorners(corners);
						var cornerpos0=Vector2.zero;
						var cornerpos2=Vector2.zero;
						if(maincanvas.renderMode==RenderMode.WorldSpace || maincanvas.renderMode==RenderMode.ScreenSpaceCamera)
						{
							cornerpos0=RectTransformUtility.WorldToScreenPoint(maincanvas.worldCamera,corners[1]);
							cornerpos2=RectTransformUtility.WorldToScreenPoint(maincanvas.worldCamera,corners[3]);
						}
						else
						{
							cornerpos0=RectTransformUtility.WorldToScreenPoint(null,corners[1]);
							cornerpos2=RectTransformUtility.WorldToScreenPoint(null,corners[3]);
						}
						// Example: projected corners (100,300) and (300,100) give centre
						// (200,200). The raw radius is -100, which becomes 100 below.
						tchballcentre=(cornerpos0+cornerpos2)/2;
						tchballradius=(cornerpos0.x-cornerpos2.x)*.5f;
						if(tchballradius<0)tchballradius=(cornerpos2.x-cornerpos0.x)*.5f;
						tdisttohitpointbutton = Vector2.Distance(Input.touches[i].position,tchballcentre);
						// Skips touches outside the circle or no nearer than the best so far. A
						// touch at (230,240) is 50 from the centre and qualifies.
						if(tdisttohitpointbutton>=tchballradius || tdisttohitpointbutton>=shortestdist)continue;
						shortestdist = tdisttohitpointbutton;
						mousex = Input.touches[i].position.x;
						mousey = Input.touches[i].position.y;
					}
				}
				// Both values stay 0 when no touch qualifies, and the spin point is then left
				// unchanged.
				if(mousex!=0 || mousey!=0)
				{
					// Continuing the example, the rotation is y = 200-230 = -30 and x = 240-200 =
					// 40, each clamped to ±70 degrees before the spin holder is rotated.
					hitpointholderrotatey = tchballcentre.x-mousex;
					hitpointholderrotatex = (mousey-tchballcentre.y);
					if(hitpointholderrotatex>70)hitpointholderrotatex=70;
					if(hitpointholderrotatex<-70)hitpointholderrotatex=-70;
					if(hitpointholderrotatey>70)hitpointholderrotatey=70;
					if(hitpointholderrotatey<-70)hitpointholderrotatey=-70;
					hitpointholder.transform.localRotation=Quaternion.Euler(hitpointholderrotatex,hitpointholderrotatey,0);
				}
			}
			if(gamestage==3)
			{
				var foulno =1;
				for(var j=1;j<totalnumberofballs;j++)
				{
					var tballdist = Vector3.Distance(allballs[0].position,allballs[j].position);
					if(tballdist<safedisttodrop)
					{
						foulno =0;
						foultext[usingvr].text = "B       L       O       C       K       E       D";foultext[usingvr].color = Color.white;
					}
				}
				if(foulno==1)
				{
					gamestagetimer=0;
					gamestage=4;
					arrowholder.gameObject.active = false;
					arrowdropholder.gameObject.active = false;
					arrowup=0;
					arrowdown=0;
					arrowleft=0;
					arrowright=0;
					allballs[0].SendMessage("Dropball",.1f);	
				}
			}
		}else{pointerdownonbackground();}
	}
	public virtual void pointeruponball()
	{
		// Sets viewcanswivel, which is a different field from the viewcantouchswivel used by the
		// background handlers.
		viewcanswivel=1;
		if(usingtouch==1)
		{
			if(usingtouch==1 && abouttohit==1)
			{
				abouttohit=0;
				if(cantakeashot==1 && gamestage ==5)
				{
					cuemodelholder.SendMessage("Takingshot",.1f);
					spinimages[0].color = Color.clear;
					spinimages[1].color = Color.clear;
					spinimages[2].color = Color.clear;
					spinimages[0].gameObject.active=false;
					jumpbuttons[0].gameObject.active=false;
					jumpbuttons[1].gameObject.active=false;
					jumpbuttons[2].gameObject.active=false;
					jumpbuttons[3].gameObject.active=false;
					jumpbuttons[4].gameObject.active=false;
					jumpbuttons[5].gameObject.active=false;
					jumpbuttons[6].gameObject.active=false;
					jumpbuttons[7].gameObject.active=false;
					jumpbuttons[8].gameObject.active=false;
					jumpbuttons[9].gameObject.active=false;	
					takeashot();
				}
			}
		}else{pointeruponbackground();}
	}
	public virtual void pointermovedonball()
	{
	}
	public virtual void SetupLegalBalls()
	{
		int foundlegalballtostart;
		foundlegalballtostart=0;
		int repeatitall;
		repeatitall=1;
		foundlegalballtostart=0;
		// Rebuilt on every call and indexed by ball number 0 to 21. A nonzero entry, equal to its
		// own index, marks that ball legal, and ball 0 is never marked.
		legalballstohit = new int[22];
		legalballstopot = new int[22];
		if(gametype==0)
		{
			// Game type 0 uses balls 1 to 9. Every unpotted ball may be potted, but only the
			// lowest-numbered unpotted ball may be hit first. For example, with 1 and 2 potted,
			// only 3 is hittable and its colour is shown.
			for(var i=1;i<10;i++)
			{
				if(ballspotted[i]==0)
				{
					repeatitall=0;
					legalballstopot[i]=i;
					if(foundlegalballtostart==0)
					{
						foundlegalballtostart=i;
						legalballstohit[i]=i;
						Setballcolour(i);
					}
				}
			}
		}
		if(gametype ==1 || gametype ==2)
		{
			int numberofsolidsleft = 0;
			int numberofstripesleft = 0;		
			// Before a group is chosen, every unpotted ball except 8 is legal and indicator colour
			// 7 is used.
			if(haschosenballtype==0)
			{
				Setballcolour(7);
				playerisonblack=0;
				for(var j = 1;j<16;j++)
				{
					if(ballspotted[j]==0 && j!=8)
					{
						legalballstopot[j]=j;
						legalballstohit[j]=j;
						if(j<8)numberofsolidsleft++; else numberofstripesleft++;
					}
				}
			}else{
				// Group 0 is balls 1 to 7. When none are left, the 8 becomes the only legal ball,
				// playerisonblack is set and the target colours are cleared.
				if(currentballtype==0)
				{
					for(var k = 1;k<8;k++)
					{
						if(ballspotted[k]==0 && k!=8)
						{
							legalballstopot[k]=k;
							legalballstohit[k]=k;
							if(k<8)numberofsolidsleft++; else numberofstripesleft++;
						}
					}
					if(numberofsolidsleft==0)
					{
						legalballstopot[8]=8;
						legalballstohit[8]=8;
						Setballcolour(8);
						playerisonblack=1;
						p1scoretargetcolor=Color.clear;
						p1breaktargetcolor=Color.clear;
						p2scoretargetcolor=Color.clear;
						p2breaktargetcolor=Color.clear;
					}else{
						Setballcolour(9);
						playerisonblack=0;
					}
				}
				// Group 1 is balls 9 to 15, with the same switch to the 8 when the group is empty.
				if(currentballtype==1)
				{
					for(var l = 9;l<16;l++)
					{
						if(ballspotted[l]==0 && l!=8)
						{
							legalballstopot[l]=l;
							legalballstohit[l]=l;
							if(l<8)numberofsolidsleft++; else numberofstripesleft++;
						}
					}
					if(numberofstripesleft==0)
					{
						legalballstopot[8]=8;
						legalballstohit[8]=8;
						Setballcolour(8);
						playerisonblack=1;
						p1scoretargetcolor=Color.clear;
						p1breaktargetcolor=Color.clear;
						p2scoretargetcolor=Color.clear;
						p2breaktargetcolor=Color.clear;
					}else{
						Setballcolour(10);
						playerisonblack=0;
					}
				}
			}
		}
		if(gametype ==3)
		{
			// Game type 3 uses reds 1 to 15 and colours 16 to 21. On a red shot every unpotted red
			// is legal. With no reds left, only the lowest-numbered unpotted colour is legal and
			// becomes chosencolour.
			numberofredsleft = 0;
			if(nextshotisred==1)
			{
				for(var m=1;m<16;m++)
				{
					if(ballspotted[m]==0)
					{
						legalballstopot[m]=m;
						legalballstohit[m]=m;
						numberofredsleft++;
					}
				}
				if(numberofredsleft==0)
				{
					var foundcolour=0;
					for(var n=16;n<22;n++)
					{
						if(ballspotted[n]==0 && foundcolour==0)
						{
							legalballstopot[n]=n;
							legalballstohit[n]=n;
							foundcolour=1;
							chosencolour=n;
							Setballcolour(n);
						}
					}
				}else{
					chosencolour=1;
					Setballcolour(1);
				}
			}else{
				// On a colour shot, only the already chosen colour is legal. The indicator is
				// updated only on a human turn.
				legalballstopot[chosencolour]=chosencolour;
				legalballstohit[chosencolour]=chosencolour;
				if(iscpushot==0)Setballcolour(chosencolour);
			}
		}
		var thecloserballtohit=50;
		float closestdistance=500;
		// Scans every legal entry for the one nearest ball 0. legalballstopot can be used as the
		// index into allballs because any entry marked in legalballstohit is also marked, with the
		// same number, in legalballstopot.
		for(var o=0;o<legalballstohit.Length;o++)
		{
			if(legalballstohit[o]>0)
			{
				var distbetween=Vector3.Distance(allballs[0].transform.position,allballs[legalballstopot[o]].transform.position);
				if(distbetween<closestdistance)
				{
					thecloserballtohit=legalballstohit[o];
					closestdistance=distbetween;
				}
			}
		}
	}
	public virtual void LateUpdate()
	{
		// The negative x scale keeps the face mirrored while it pulses by ±0.05 at 5.5 radians per
		// second.
		if(faceimagebounce==1){faceimage[usingvr].transform.localScale = new Vector3(-3+Mathf.Sin(Time.time*5.5f)*.05f, 3+Mathf.Sin(Time.time*5.5f)*.05f, 3);}
		// The fixed lerp factors move the rig a set fraction of the remaining gap each frame, so
		// the easing speed depends on the frame rate.
		manualswiveller.transform.localRotation=Quaternion.Lerp(manualswiveller.transform.localRotation,manualswiveltarget,.1f);
		this.transform.localPosition=Vector3.Lerp(this.transform.localPosition,zoomvec,.05f);
		var thistargetrot=Quaternion.Euler(13.4f,0,0);
		var thistargetrot2=Quaternion.Euler(1,0,0);
		// Close zoom tilts the rig. At z = 0 the holder is at 16.4° and the camera at 0°. Near z =
		// 5 these reach 13.4° and 1°, matching the defaults, so the change at the threshold is
		// smooth.
		if(zoomvec.z<5)
		{
			thistargetrot=Quaternion.Euler(16.4f-(zoomvec.z*.6f),0,0);
			thistargetrot2=Quaternion.Euler(0+(zoomvec.z*.2f),0,0);
		}
		camsecondholder.transform.localRotation=Quaternion.Lerp(camsecondholder.transform.localRotation,thistargetrot,.05f);
		this.transform.localRotation=Quaternion.Lerp(this.transform.localRotation,thistargetrot2,.05f);
	}
}
