/*
 * Keeps a holder of settings and player data alive across scene loads and fills it from
 * PlayerPrefs in Start. Each setting that fails its check is replaced by a default, which is also
 * written back so later runs find the key. Start then derives both cue limits from p1nextplayer.
 * It either restores a stored CPU order or shuffles cpuorder and stores the result. Update does
 * nothing.
 */
using UnityEngine;

public class varholderscript : MonoBehaviour {

	public string[] cuenames;
	public int balltrails;
	public int ischamp;

	/// <summary>
	/// Start sets this to 1 on both paths: after loading a stored order and after storing a fresh
	/// shuffle.
	/// </summary>
	public int hasshuffled;
	public int[] cpuorder;
	public string[] cpunames;
	public int[] cpubestbreaks;
	public int[] cpubestruns;
	public float[] cpuspinlevels;
	public float[] cpuaccuracy;


	public int p1nextplayer;
	public int p2nextplayer;
	public int platform;

	public int isfreeversion;
	public int iappurchased;
	public int playtype;
	public int breaktype;
	public int threefoultype;
	public int gametype;
	public int smoothtype;
	public int bloomtype;
	public int vignettetype;
	public int p1maxcue;
	public int p2maxcue;
	public string p1name;
	public string p2name;

	public int p1rank;
	public int p2rank;
	public int p1cue;
	public int p2cue;
	public int p1cuemiddle;
	public int p2cuemiddle;
	public int p1highestbreak;
	public int p2highestbreak;
	public int p1bestrun;
	public int p2bestrun;

	public int woodtex;
	public int metaltex;
	public int cushiontex;
	public int slatetex;

	public int matchtype;
	public int usingvr;
	public int usingtilt;
	public int usingmfi;
	public int usemotion;
	public int usetilt;
	public float usereverse;
	public float usersensitivity;
	public float userdeadzone;

	public void Start () {

		// Without this call, the object and its loaded values would be destroyed when the next
		// scene loads.
		DontDestroyOnLoad(transform.gameObject);
		// PlayerPrefs returns 0 for a missing key, so a test for a value above 0 treats a missing
		// key and a stored 0 alike and writes the default. Keys checked with HasKey below keep a
		// stored 0 instead.
		if (PlayerPrefs.GetFloat("userdeadzone")>0){
			userdeadzone=	PlayerPrefs.GetFloat("userdeadzone");
		} else {
			userdeadzone=0.2f;
			PlayerPrefs.SetFloat("userdeadzone",0.2f);
		}

		// Only values above 0 and below 2.01 are accepted; for example, a stored 3.0 is replaced
		// by 0.8, and 0.8 is saved.
		if (PlayerPrefs.GetFloat("usersensitivity")>0 && PlayerPrefs.GetFloat("usersensitivity")<2.01f){
			usersensitivity=	PlayerPrefs.GetFloat("usersensitivity");
		} else {
			usersensitivity=0.8f;
			PlayerPrefs.SetFloat("usersensitivity",0.8f);
		}
		


		// A stored value of 0 or below ends up as 0 either way.
		if (PlayerPrefs.GetFloat("usereverse")>0){
			usereverse=	PlayerPrefs.GetFloat("usereverse");
		} else {
			usereverse=0;
			PlayerPrefs.SetFloat("usereverse",0.0f);
		}

		// Only stored values above 18 are kept here; 18 or less becomes 14.
		if (PlayerPrefs.GetInt("p1maxcue") > 18){
			p1maxcue=PlayerPrefs.GetInt("p1maxcue");
		}else {
			p1maxcue = 14;
			PlayerPrefs.SetInt("p1maxcue",14);
		}	

		if (PlayerPrefs.GetInt("p2maxcue") > 18){
			p2maxcue=PlayerPrefs.GetInt("p2maxcue");
		}else {
			p2maxcue = 14;
			PlayerPrefs.SetInt("p2maxcue",14);
		}	

		// HasKey keeps a stored 0 or a negative value, which the next block handles.
		if (PlayerPrefs.HasKey("p1nextplayer")){
			p1nextplayer=PlayerPrefs.GetInt("p1nextplayer");
		}else {
			p1nextplayer = 10;
			PlayerPrefs.SetInt("p1nextplayer",10);
		}

		// Replaces both cue limits just loaded, and the limit falls as p1nextplayer rises: 10
		// gives 4 and 3 gives 11. A value of 0 or below gives 14, and p1nextplayer becomes 1 in
		// memory only, while the stored value stays as it was.
		if (p1nextplayer > 0){
			p1maxcue= 4+(10-p1nextplayer);
			p2maxcue= 4+(10-p1nextplayer);
		} else {
			p1maxcue = 14;
			p2maxcue = 14;
			p1nextplayer=1;
		}

		// this is now for the cpu level
		if (PlayerPrefs.GetInt("p2nextplayer")>0){
			p2nextplayer = PlayerPrefs.GetInt("p2nextplayer");
		}else{
			p2nextplayer = 5;
			PlayerPrefs.SetInt("p2nextplayer",5);
		}

		if (PlayerPrefs.HasKey("balltrails")){
			balltrails=PlayerPrefs.GetInt("balltrails");
		}else {
			balltrails = 1;
			PlayerPrefs.SetInt("balltrails",1);
		}
		if (PlayerPrefs.GetInt("usetilt")>0){
			usetilt=PlayerPrefs.GetInt("usetilt");
		}else {
			usetilt = 0;
			PlayerPrefs.SetInt("usetilt",0);
		}
		if (PlayerPrefs.GetInt("usemotion")>0){
			usemotion=PlayerPrefs.GetInt("usemotion");
		}else {
			usemotion = 0;
			PlayerPrefs.SetInt("usemotion",0);
		}
		if (PlayerPrefs.GetInt("usingmfi")>0){
			usingmfi=PlayerPrefs.GetInt("usingmfi");
		}else {
			usingmfi = 0;
			PlayerPrefs.SetInt("usingmfi",0);
		}
		// Unlike usetilt above, usingtilt defaults to 1 and keeps a stored 0.
		if (PlayerPrefs.HasKey("usingtilt")){
			usingtilt=PlayerPrefs.GetInt("usingtilt");
		}else {
			usingtilt = 1;
			PlayerPrefs.SetInt("usingtilt",1);
		}
		
		if (PlayerPrefs.GetInt("usingvr")>0){
			usingvr=PlayerPrefs.GetInt("usingvr");
		}else {
			usingvr = 0;
			PlayerPrefs.SetInt("usingvr",0);
		}

		if (PlayerPrefs.GetInt("breaktype")>0){
			breaktype=PlayerPrefs.GetInt("breaktype");
		}else {
			breaktype = 0;
			PlayerPrefs.SetInt("breaktype",0);
		}

		if (PlayerPrefs.GetInt("threefoultype")>0){
			threefoultype=PlayerPrefs.GetInt("threefoultype");
		}else {
			threefoultype = 0;
			PlayerPrefs.SetInt("threefoultype",0);
		}

		// smoothtype defaults to 2, so a stored 0 is read as unset and reset to 2.
		if (PlayerPrefs.GetInt("smoothtype")>0){
			smoothtype=PlayerPrefs.GetInt("smoothtype");
		}else {
			smoothtype = 2;
			PlayerPrefs.SetInt("smoothtype",2);
		}

		if (PlayerPrefs.HasKey("gametype")){
			gametype=PlayerPrefs.GetInt("gametype");
		}else {
			gametype = 1;
			PlayerPrefs.SetInt("gametype",1);
		}

		if (PlayerPrefs.HasKey("ischamp")){
			ischamp=PlayerPrefs.GetInt("ischamp");
		}else {
			ischamp = 0;
			PlayerPrefs.SetInt("ischamp",0);
		}
		if (PlayerPrefs.GetInt("bloomtype")>0){
			bloomtype=PlayerPrefs.GetInt("bloomtype");
		}else {
			bloomtype = 0;
			PlayerPrefs.SetInt("bloomtype",0);
		}
		if (PlayerPrefs.GetInt("vignettetype")>0){
			vignettetype=PlayerPrefs.GetInt("vignettetype");
		}else {
			vignettetype = 0;
			PlayerPrefs.SetInt("vignettetype",0);
		}
		if (PlayerPrefs.GetInt("playtype")>0){
			playtype=PlayerPrefs.GetInt("playtype");
		}else {
			playtype = 0;
			PlayerPrefs.SetInt("playtype",0);
		}

		// The rank defaults differ: 16 for p1 and 17 for p2.
		if (PlayerPrefs.GetInt("p1rank")>0){
			p1rank=PlayerPrefs.GetInt("p1rank");
		}else {
			p1rank = 16;
			PlayerPrefs.SetInt("p1rank",16);
		}
		if (PlayerPrefs.GetInt("p2rank")>0){
			p2rank=PlayerPrefs.GetInt("p2rank");
		}else {
			p2rank = 17;
			PlayerPrefs.SetInt("p2rank",17);
		}
		if (PlayerPrefs.GetInt("p1cuemiddle")>0){
			p1cuemiddle=PlayerPrefs.GetInt("p1cuemiddle");
		}else {
			p1cuemiddle = 0;
			PlayerPrefs.SetInt("p1cuemiddle",0);
		}
		if (PlayerPrefs.GetInt("p2cuemiddle")>0){
			p2cuemiddle=PlayerPrefs.GetInt("p2cuemiddle");
		}else {
			p2cuemiddle = 0;
			PlayerPrefs.SetInt("p2cuemiddle",0);
		}
		if (PlayerPrefs.GetInt("p1cue")>0){
			p1cue=PlayerPrefs.GetInt("p1cue");
		}else {
			p1cue = 0;
			PlayerPrefs.SetInt("p1cue",0);
		}
		// p2cue uses HasKey with a default of 1, while p1cue falls back to 0.
		if (PlayerPrefs.HasKey("p2cue")){
			p2cue=PlayerPrefs.GetInt("p2cue");
		}else {
			p2cue = 1;
			PlayerPrefs.SetInt("p2cue",1);
		}
		if (PlayerPrefs.GetInt("p1highestbreak")>0){
			p1highestbreak=PlayerPrefs.GetInt("p1highestbreak");
		}else {
			p1highestbreak = 0;
			PlayerPrefs.SetInt("p1highestbreak",0);
		}
		if (PlayerPrefs.GetInt("p2highestbreak")>0){
			p2highestbreak=PlayerPrefs.GetInt("p2highestbreak");
		}else {
			p2highestbreak = 0;
			PlayerPrefs.SetInt("p2highestbreak",0);
		}
		if (PlayerPrefs.GetInt("p1bestrun")>0){
			p1bestrun=PlayerPrefs.GetInt("p1bestrun");
		}else {
			p1bestrun = 0;
			PlayerPrefs.SetInt("p1bestrun",0);
		}
		if (PlayerPrefs.GetInt("p2bestrun")>0){
			p2bestrun=PlayerPrefs.GetInt("p2bestrun");
		}else {
			p2bestrun = 0;
			PlayerPrefs.SetInt("p2bestrun",0);
		}

		// The texture keys use HasKey, so a stored 0 is kept; metaltex defaults to 8, and the wood
		// and cushion textures default to 1.
		if (PlayerPrefs.HasKey("woodtex")){
			woodtex=PlayerPrefs.GetInt("woodtex");
		}else {
			woodtex = 1;
			PlayerPrefs.SetInt("woodtex",1);
		}
		if (PlayerPrefs.HasKey("metaltex")){
			metaltex=PlayerPrefs.GetInt("metaltex");
		}else {
			metaltex = 8;
			PlayerPrefs.SetInt("metaltex",8);
		}
		if (PlayerPrefs.HasKey("cushiontex")){
			cushiontex=PlayerPrefs.GetInt("cushiontex");
		}else {
			cushiontex = 1;
			PlayerPrefs.SetInt("cushiontex",1);
		}

		if (PlayerPrefs.GetInt("slatetex")>0){
			slatetex=PlayerPrefs.GetInt("slatetex");
		}else {
			slatetex = 0;
			PlayerPrefs.SetInt("slatetex",0);
		}

		// An empty or one-character name is replaced by the default, and the default is saved.
		if (PlayerPrefs.GetString("p1name").Length>1){
			p1name=PlayerPrefs.GetString("p1name");
		}else {
			p1name = "Player One";
			PlayerPrefs.SetString("p1name","Player One");
		}

		if (PlayerPrefs.GetString("p2name").Length>1){
			p2name=PlayerPrefs.GetString("p2name");
		}else {
			p2name = "Player Two";
			PlayerPrefs.SetString("p2name","Player Two");
		}



		// Adds up the ten stored order entries; missing keys count as 0, so with none stored the
		// sum is 0 and a shuffle follows.
		int checkforshuffle;
		checkforshuffle=PlayerPrefs.GetInt("order0")+PlayerPrefs.GetInt("order1")+PlayerPrefs.GetInt("order2")+PlayerPrefs.GetInt("order3")+PlayerPrefs.GetInt("order4")+PlayerPrefs.GetInt("order5")+PlayerPrefs.GetInt("order6")+PlayerPrefs.GetInt("order7")+PlayerPrefs.GetInt("order8")+PlayerPrefs.GetInt("order9");
		// A sum of 45 or more is taken as a stored order and copied into the first ten slots.
		// cpuorder needs at least ten entries for this copy and for the saving below.
		if (checkforshuffle<45){
			hasshuffled=0;
		} else {
			cpuorder[0] = PlayerPrefs.GetInt("order0");
			cpuorder[1] = PlayerPrefs.GetInt("order1");
			cpuorder[2] = PlayerPrefs.GetInt("order2");
			cpuorder[3] = PlayerPrefs.GetInt("order3");
			cpuorder[4] = PlayerPrefs.GetInt("order4");
			cpuorder[5] = PlayerPrefs.GetInt("order5");
			cpuorder[6] = PlayerPrefs.GetInt("order6");
			cpuorder[7] = PlayerPrefs.GetInt("order7");
			cpuorder[8] = PlayerPrefs.GetInt("order8");
			cpuorder[9] = PlayerPrefs.GetInt("order9");
			hasshuffled = 1;
		}
		if (hasshuffled==0){
			// Fisher-Yates-Durstenfield shuffle:
			int length;
			int temp = 0;
			int index = 0;
			length=cpuorder.Length;
			// Each pass picks an index in [0, length), since the integer Random.Range excludes its
			// maximum, then shrinks length and swaps that slot with the last unsettled one. The
			// index may equal the new length, which leaves that element in place.
			while (length > 0) {
			    index = Random.Range(0,length);
			    length--;
			    temp = cpuorder[length];
			    cpuorder[length] = cpuorder[index];
			    cpuorder[index] = temp;
			}
			// Saves the first ten entries so that the sum check on the next run finds them.
			PlayerPrefs.SetInt("order0",cpuorder[0]);
			PlayerPrefs.SetInt("order1",cpuorder[1]);
			PlayerPrefs.SetInt("order2",cpuorder[2]);
			PlayerPrefs.SetInt("order3",cpuorder[3]);
			PlayerPrefs.SetInt("order4",cpuorder[4]);
			PlayerPrefs.SetInt("order5",cpuorder[5]);
			PlayerPrefs.SetInt("order6",cpuorder[6]);
			PlayerPrefs.SetInt("order7",cpuorder[7]);
			PlayerPrefs.SetInt("order8",cpuorder[8]);
			PlayerPrefs.SetInt("order9",cpuorder[9]);
			hasshuffled=1;
		}


	}

	public void Update () {
	}
}
