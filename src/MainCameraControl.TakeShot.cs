/*
 * Fires the cue ball for the player or the CPU, then clears the aiming state. takeashot works out
 * a shot speed from how far the cue is drawn back, or from a separate CPU formula. It plays the
 * hit sound scaled by that speed and applies one impulse off the ball's centre, so the ball both
 * travels and spins. It then locks out further shots and sets gamestage to 8. Two seconds later
 * resethitpoints recentres both hit-point holders.
 */
using UnityEngine;
using UnityEngine.UI;  

public partial class maincameracontrol : MonoBehaviour {

	public virtual void  takeashot (){

		if(canrerack==1)
		{
			canrerack=0;
			rerackbutton.gameObject.SetActive(false);
		}

			isshowingline = 0;
			int y;  

	
			for(y=0; y<totalnumberofballs; y+=1){

				allballs[y].SendMessage("Readyforshot",1f);
			}
			


			float cueball_velocity = Random.Range(14.5f, 22.101f);

			// Speed grows as the cue holder moves along negative local x; e.g. x = -15 gives (15 -
			// 5.19) * 1.9 ≈ 18.64.
			cueball_velocity=((-cuemodelholder.transform.localPosition.x)-5.19f)*1.9f;
			if(iscpushot==1)
			{
				// Every starting value is either below 80 or above 20, so the CPU base becomes 7
				// before the power, break and angle terms are added.
				if(cueball_velocity<80)cueball_velocity=7;
				if(cueball_velocity>20)cueball_velocity=7;
				cueball_velocity+=powerdistancemulti*.4f;
				if(shotisbreak==1)cueball_velocity*=2f;

				float cueang =(cuemodelholder.transform.rotation.eulerAngles.z-90);
				if(cueang<0)cueang=-cueang;
				// Each degree past 35 from the 90-degree rest adds 0.5; e.g. z = 140 gives 50 and
				// adds 7.5.
				if(cueang>35)cueball_velocity+=(cueang-35)*.5f;

			}
			cuehitsound.volume = cueball_velocity/30;
			// At speed 18.64 the volume is about 0.62 and the pitch 1.5 + 8.64/300 ≈ 1.53.
			cuehitsound.pitch = 1.5f - (10 - cueball_velocity)/300 ;
			cuehitsound.Play();

			float havespin_x= Random.Range(-(25.101f), (25.101f));
			float havespin_z= Random.Range(-(25.101f), (25.101f));
			allballs[0].angularDrag=.8f;

			Vector3 anglevector;

			// Points from the aim target back to the cue, so the impulse below is negated to drive
			// the ball toward the target.
			if(iscpushot==1)anglevector=new Vector3((cpucuemodelholder.transform.position.x-cpuhittarget.transform.position.x),(cpucuemodelholder.transform.position.y-cpuhittarget.transform.position.y),cpucuemodelholder.transform.position.z-cpuhittarget.transform.position.z);
			else anglevector=new Vector3((cuemodelholder.transform.position.x-hittarget.transform.position.x),(cuemodelholder.transform.position.y-hittarget.transform.position.y),cuemodelholder.transform.position.z-hittarget.transform.position.z);

			Vector3 angleforshot = anglevector.normalized;

			Vector3 spinvector;

			// Equals the ball centre moved toward the hit point by spinmultiplier times their gap;
			// striking there rather than at the centre adds spin. jumpmode 2 doubles the offset.
			if(iscpushot==1)spinvector = allballs[0].transform.position - (allballs[0].transform.position-cpuhitpoint.transform.position) * (spinmultiplier);
			else if(jumpmode==2)spinvector = allballs[0].transform.position - (allballs[0].transform.position-hitpoint.transform.position) * (spinmultiplier*2);
			else spinvector = allballs[0].transform.position - (allballs[0].transform.position-hitpoint.transform.position) * (spinmultiplier);

			// jumpmode 0 keeps almost all force horizontal; modes 1 and 2 give the vertical part a
			// quarter of the speed, with opposite signs.
			if(jumpmode==0)allballs[0].AddForceAtPosition( new Vector3(angleforshot.x*-cueball_velocity,angleforshot.y*(-(cueball_velocity)/40000),angleforshot.z*-cueball_velocity) , spinvector, ForceMode.Impulse);
			if(jumpmode==1)allballs[0].AddForceAtPosition( new Vector3(angleforshot.x*-cueball_velocity,angleforshot.y*(cueball_velocity/4),angleforshot.z*-cueball_velocity) , spinvector, ForceMode.Impulse);
			if(jumpmode==2)allballs[0].AddForceAtPosition( new Vector3(angleforshot.x*-cueball_velocity,angleforshot.y*-(cueball_velocity/4),angleforshot.z*-cueball_velocity) , spinvector, ForceMode.Impulse);


			cantakeashot=0;
			gamestage = 8;
			cueballscratched=0;
			firstballhit=0;



			linecolor1 = Color.clear;
			linecolor2 = Color.clear;
			Invoke("resethitpoints", 2);

			enternormalmode();

	}

	public virtual void  resethitpoints (){
	
		hitpointholderrotatex=2;
		hitpointholderrotatey=0;
		// Both the player and CPU holders go back to the same fixed tilt.
		hitpointholder.transform.localRotation = Quaternion.Euler(hitpointholderrotatex, hitpointholderrotatey, 0);	
		cpuhitpointholder.transform.localRotation = Quaternion.Euler(hitpointholderrotatex, hitpointholderrotatey, 0);	
	}

	public virtual void  Main (){
	}

}
