/*
 * Runs a frame-counted logo sequence once the engine's own splash screen has finished. Start parks
 * four images off screen and records their rest positions. Update fades the main image, slides the
 * four images back in staggered windows, fades them to the end colour and then loads scene index
 * 1. Every window is shifted by splashdelay frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class splashscreenscript : MonoBehaviour {
	public int splashdelay;
	public int splashtimer;
	public Image mainimage;
	public Color mainimagestartcolour;
	public Color mainimageendcolour;
	public Image zenreto;
	public Vector3 zenretopos;
	public Image software;
	public Vector3 softwarepos;
	public Image yoron;
	public Vector3 yoronpos;
	public Image japan;
	public Vector3 japanpos;

	 public void Start(){
	 	splashtimer=0;
	 	// The timings count frames, so if this 60 fps target is met, the scene load at frame 310
	 	// comes after about five seconds.
	 	Application.targetFrameRate=60;
	 	mainimage.color=this.mainimagestartcolour;

	 	zenretopos=zenreto.transform.localPosition;
	 	softwarepos=software.transform.localPosition;
	 	yoronpos=yoron.transform.localPosition;
	 	japanpos=japan.transform.localPosition;
	 	zenreto.transform.localPosition=new Vector3(zenretopos.x-4000, zenretopos.y, zenretopos.z);
		software.transform.localPosition=new Vector3(softwarepos.x+4000, softwarepos.y, softwarepos.z);
		yoron.transform.localPosition=new Vector3(yoronpos.x, yoronpos.y-2000, yoronpos.z);
		japan.transform.localPosition=new Vector3(japanpos.x, japanpos.y-3000, japanpos.z);

	 }

	 public void Update(){

	 	if(!Application.isShowingSplashScreen){
		 	// The equality test fires only once, because the timer keeps counting past it. The
		 	// timer is already incremented when the windows below are tested.
		 	if (splashtimer==310+splashdelay){
		 		SceneManager.LoadScene(1);
		 		splashtimer++;
		 	}else{
		 		splashtimer++;	
		 	}
		 	if (splashtimer>10+splashdelay && splashtimer<130+splashdelay){mainimage.color=Color.Lerp(mainimage.color, Color.white, 0.02f);}
		 	if (splashtimer>210+splashdelay && splashtimer<290+splashdelay){mainimage.color=Color.Lerp(mainimage.color, mainimageendcolour, 0.04f);}

		 	// Each frame closes a tenth of the gap, so over the 119 frames of a window a 4000
		 	// offset shrinks to about 0.014.
		 	if (splashtimer>40+splashdelay && splashtimer<160+splashdelay){zenreto.transform.localPosition=Vector3.Lerp(zenreto.transform.localPosition, zenretopos, 0.1f);}
		 	if (splashtimer>60+splashdelay && splashtimer<180+splashdelay){software.transform.localPosition=Vector3.Lerp(software.transform.localPosition, softwarepos, 0.1f);}
		 	if (splashtimer>120+splashdelay && splashtimer<240+splashdelay){yoron.transform.localPosition=Vector3.Lerp(yoron.transform.localPosition, yoronpos, 0.1f);}
		 	if (splashtimer>150+splashdelay && splashtimer<270+splashdelay){japan.transform.localPosition=Vector3.Lerp(japan.transform.localPosition, japanpos, 0.1f);}

		 	if (splashtimer>245+splashdelay && splashtimer<295+splashdelay){zenreto.color=Color.Lerp(zenreto.color, mainimageendcolour, 0.04f);}
		 	if (splashtimer>250+splashdelay && splashtimer<300+splashdelay){software.color=Color.Lerp(software.color, mainimageendcolour, 0.04f);}
		 	if (splashtimer>255+splashdelay && splashtimer<305+splashdelay){yoron.color=Color.Lerp(yoron.color, mainimageendcolour, 0.04f);}
		 	if (splashtimer>260+splashdelay && splashtimer<310+splashdelay){japan.color=Color.Lerp(japan.color, mainimageendcolour, 0.04f);}
		  }	
	}
}
