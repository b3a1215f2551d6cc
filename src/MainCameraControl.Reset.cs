/*
 * Restarts the scene or re-racks the current game. reloadbuttonpushed acts only while canrerack is
 * 1: it sends Takingshot to both cue holders, hides the spin images and all ten jump buttons, then
 * calls resetallballs. resetallballs can pass the turn to the other player, sets the scoreboard
 * text for the gametype, resets the triangle and each ball by message, clears fouls and game
 * flags, and ends by setting gamestage to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
	
public partial class maincameracontrol : MonoBehaviour
{

public virtual void Delayready() {	
cpucuemodelholder.SendMessage("Readytoshoot", Random.Range(2.5f, 3.5f));
}
	
public virtual void resetbuttonpushed()
{
// Reloads build index 1 in Single mode, replacing every loaded scene.
SceneManager.LoadScene(1, LoadSceneMode.Single);
}

public virtual void reloadbuttonpushed() {
if(canrerack == 1){
cuemodelholder.SendMessage("Takingshot", 0.1f);
cpucuemodelholder.SendMessage("Takingshot", 0.1f);

spinimages[0].color = Color.clear;
spinimages[1].color = Color.clear;
spinimages[2].color = Color.clear;
spinimages[0].gameObject.active = false;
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

resetallballs();

}
}
public virtual void resetallballs () {
frameisforfeit = 0;
if(gametype == 0){
	p1scoretargetcolor = Color.white;
	p2scoretargetcolor = Color.white;	
	
}

if(changecurrentplayer == 1){
breakscore = 0;
runscore = 0;

// The player index toggles: 0 becomes 1, while 1 becomes 2 and wraps to 0. iscpushot then copies
// the cpu flag of whichever player is now shooting.
currentplayer ++;
if(currentplayer > 1){
	currentplayer = 0;
	if(p1iscpu == 0){
		iscpushot = 0;
	}
	else {
		iscpushot = 1;
	}
}
else {
	if(p2iscpu == 0){
		iscpushot = 0;
	}
	else {
		iscpushot = 1;
	}
}

nextshotisred = 1;
if(gametype == 3){
		p1breaktargetcolor = Color.clear;
		p2breaktargetcolor = Color.clear;	
		
clearsmallballs();
}


if(currentplayer == 0){
currentballtype = p1balltype;
p1holdertargetx = p1holderfirstx;
// The waiting player's holder target is set 8000 units from its first x, while the active player's
// holder returns to its first x.
p2holdertargetx = p2holderfirstx +8000;	



// Holders, score texts and break texts are all indexed by usingvr.
p2holder[usingvr].gameObject.active = false;	
p1holder[usingvr].gameObject.active = true;		
}
else {
currentballtype = p2balltype;
p2holdertargetx = p2holderfirstx;
p1holdertargetx = p1holderfirstx-8000;	


p1holder[usingvr].gameObject.active = false;		
p2holder[usingvr].gameObject.active = true;	

}

changecues();
}
canrerack = 1;
rerackbutton.gameObject.active = true;
if(gametype == 0){
p1scoretext[usingvr].text = "0";
p2scoretext[usingvr].text = "0";

p1breaktext[usingvr].text = "Fouls";
p2breaktext[usingvr].text = "Fouls";
}
if(gametype == 1){
p1scoretext[usingvr].text = " ";
p2scoretext[usingvr].text = " ";

	p1breaktext[usingvr].text = " ";
p2breaktext[usingvr].text = " ";
}
if(gametype == 2){
p1scoretext[usingvr].text = " ";
p2scoretext[usingvr].text = " ";

p1breaktext[usingvr].text = " ";
p2breaktext[usingvr].text = " ";
}
if(gametype == 3){
	p1scoretext[usingvr].text = "0";
p2scoretext[usingvr].text = "0";
	
	p1breaktext[usingvr].text = " ";
	p2breaktext[usingvr].text = " ";
}

gamestagetimer = 0;
shotisbreak = 1;

if(gametype == 0){
	// Gametype 0 resets triangle1, gametypes 1 and 2 reset triangle2, and gametype 3 resets
	// neither.
	triangle1.SendMessage("Resettriangle", 0.1f);
}
if(gametype == 1 || gametype == 2){
	triangle2.SendMessage("Resettriangle", 0.1f);
}

for (int i = 0; i <totalnumberofballs; i++) {
		
allballs[i].SendMessage("Resetball", 0.1f);
		
		
}


p1fouls = 0;
p2fouls = 0;
jumpmode = 0;

abouttohit = 0;

p1freeshots = 0;
p2freeshots = 0;

gameiswon = 0;
firstballpotted = 0;
nextshotisred = 1;
shotisbreak= 1;
chosencolour = 0;
cueballscratched=0;

togglemanualrotate = 0;
isshowingline = 0;

	haschosenballtype = 0;

	
	p1fouls = 0;
                   p2fouls = 0;
p1score = 0;
p2score = 0;

shotisbreak = 1;

// Runs only after nextshotisred, shotisbreak and the other game flags have been reset.
SetupLegalBalls();

gamestage = 1;

stopallfireworks();
clearsmallballs();
}
}
