/*
 * Decides the outcome of a finished shot for nine-ball (gametype 0), the two pool variants
 * (gametype 1 and 2) and snooker (gametype 3), using the shot data recorded during play: the
 * cue-ball scratch flag, the first ball hit, the cushion count and the per-ball ballspotted
 * states. Each rule block sets a local foul flag, marks potted balls as handled or respots them,
 * and chooses the next gamestage. A shared block then either passes the turn and resets the break
 * counters, or adds the shot to the current run, break and score. Last, it either prepares the
 * next shot through SetupLegalBalls and changecues, or ends the frame, awards it and picks the
 * next breaker.
 */
using UnityEngine;

public partial class maincameracontrol : MonoBehaviour
{
	public void checkshotresult()//called when player balls are out of play. Work out whats happened and what to do next
	{
		totalpotted = 0;

		// cpushot is 1 when the opponent of currentplayer is CPU-controlled, so it describes
		// whoever shoots after a turn change; it stays 0 if currentplayer is neither 0 nor 1.
		int cpushot = 0;
		if (currentplayer == 0)
		{
			if (p2iscpu == 1)
			{
				cpushot = 1;
			}
			else
			{
				cpushot = 0;
			}
		}
		if (currentplayer == 1)
		{
			if (p1iscpu == 1)
			{
				cpushot = 1;
			}
			else
			{
				cpushot = 0;
			}
		}
		// The turn passes by default; only a legal pot below sets this back to 0.
		changecurrentplayer = 1;
		// Ball-type change and cue-ball lift options only last for the shot they were granted for,
		// so both are cleared before new outcomes are decided.
		if (ballcanbechanged > 0)
		{
			ballcanbechanged = 0;
		}
		if (ballcanbelifted > 0)
		{
			ballcanbelifted = 0;
		}

//9 Ball Checks
		int currentisfoul;
		currentisfoul = 0;
		// Nine-ball rules only run while the frame is still open.
		if (gametype == 0 && gameiswon == 0)
		{
			if (cueballscratched == 1)
			{
				currentisfoul = 1;
				foultext[usingvr].text = "FOUL - Cue ball potted";
			}
			// firstballhit of 0 means no object ball was touched; otherwise it must match an entry
			// in legalballstohit.
			if (firstballhit == 0)
			{
				currentisfoul = 1;
				foultext[usingvr].text = "FOUL - No balls hit";
			}
			else
			{
				int firsthitisLegal;//check for foul - first ball hit. Have to see if the full array contains the ball hit. If it doesnt exist then its a foul
				firsthitisLegal = 0;
				for (int a = 0; a < legalballstohit.Length; a++)
				{
					if (legalballstohit[a] == firstballhit)
					{
						firsthitisLegal = 1;
					}
				}
				if (firsthitisLegal == 0)
				{
					currentisfoul = 1;
					foultext[usingvr].text = "FOUL - Illegal ball hit first";
				}
			}
			// With no cushion contact the shot is still legal if any ball was potted; ballspotted
			// value 1 marks a ball potted during this shot.
			if (cushionshit == 0)//nothing hit a cushion
			{
				int cushionwashit;
				cushionwashit = 0;
				for (int b = 0; b < ballspotted.Length; b++)
				{
					if (ballspotted[b] == 1)//a ball was potted
					{
						cushionwashit = 1;
					}
				}
				if (cushionwashit == 0)//no cushion hit and nothing potted
				{
					currentisfoul = 1;
					foultext[usingvr].text = "FOUL - No cushion hit";
				}
			}
			int fullgamewon;
			fullgamewon = 0;
			// ballspotted states as used here: 1 means potted this shot and not yet handled, 2
			// means handled and off the table, 0 means on the table, including after a respot.
			for (int i = 0; i < ballspotted.Length; i++)//work out what balls have been potted and what the foul bools are
			{
				if (ballspotted[i] == 1)
				{
					int legalpot;
					legalpot = 0;
					for (int j = 0; j < legalballstopot.Length; j++)
					{
						// Each legalballstopot entry is checked in turn, so the result can depend
						// on entry order. For ball 9, any entry other than 9 marks it for
						// respotting, and a later match on 9 with no foul clears that mark again
						// and wins the frame.
						if (legalballstopot[j] == i)
						{
							legalpot = 1;
							ballspotted[i] = 2;
							changecurrentplayer = 0;
							addsmallball(i);
							// wonthisframe stores the winner as 1 or 2, which is currentplayer
							// plus one.
							if (i == 9 && currentisfoul == 0)//the 9 ball was potted legally
							{
							//game is won.
								gameiswon = 1;
								fullgamewon = 0;
								wonthisframe = currentplayer + 1;
							}
						}
						else if (i == 9)
						{
							if (gameiswon == 0)//ball was potted early so it is respotted away from the others
							{
								fullgamewon = 1;
							}
							ballspotted[i] = 0;
						}
						else 
						{
							ballspotted[i] = 2;
						}
					}
					// Potting a ball that matches no legal entry is a foul and forces the turn to
					// pass, even if another legal pot cleared changecurrentplayer earlier in this
					// loop.
					if (legalpot == 0)
					{
						currentisfoul = 1;
						foultext[usingvr].text = "FOUL - Illegal ball potted";
						changecurrentplayer = 1;
						ballspotted[i] = 2;
					}

				}

			}
			// Ball 9 is respotted: it is made kinematic and collision-free while it is moved, then
			// placed at the original position stored on ball 1's ballslowdown component.
			if (fullgamewon == 1)
			{
				allballs[9].GetComponent<Rigidbody>().isKinematic = true;
				allballs[9].GetComponent<Rigidbody>().freezeRotation = true;
				allballs[9].GetComponent<Rigidbody>().detectCollisions = false;
				allballs[9].GetComponent<Rigidbody>().transform.position = allballs[1].GetComponent<ballslowdown>().originalpos;
				
				int foundspot = 0;
				float d = 0.2f;
				// Steps ball 9 along x in 0.2 increments until no ball is within safedisttodrop of
				// it. For example, starting at x = 0, it tries 0.2, 0.4 and so on.
				while(foundspot == 0)
				{
					int allballsclear;
					allballsclear = 1;
					for (int f = 1; f < totalnumberofballs; f++)
					{
						float disttocue = Vector3.Distance(allballs[9].position, allballs[f-1].position);
						if (disttocue < safedisttodrop)
						{			
							allballsclear = 0;
						}
					}
					  
					if (allballsclear == 1)
					{
						foundspot = 1;
						break;
					}
					else
					{
						// Within 0.2 of either x limit the step reverses, so the search bounces
						// between -maxxdisttodrop and maxxdisttodrop rather than leaving the
						// table.
						if (allballs[9].GetComponent<Rigidbody>().transform.position.x > maxxdisttodrop - 0.2f || allballs[9].GetComponent<Rigidbody>().transform.position.x < -maxxdisttodrop + 0.2f)
						{
							d = -d;
						}
						allballs[9].GetComponent<Rigidbody>().transform.position = new Vector3(allballs[9].GetComponent<Rigidbody>().transform.position.x + d, allballs[9].GetComponent<Rigidbody>().transform.position.y, allballs[9].GetComponent<Rigidbody>().transform.position.z);
			
					}
				}
				
				// Physics is restored only after a clear spot is found, so the ball never collides
				// while it is being moved.
				allballs[9].GetComponent<Rigidbody>().isKinematic = false;
				allballs[9].GetComponent<Rigidbody>().freezeRotation = false;
				allballs[9].GetComponent<Rigidbody>().detectCollisions = true;
				
				ballspotted[9] = 0;//ball can be potted again

				allballs[9].GetComponent<ballslowdown>().isinplay = 1;
			}
			// Fouls are counted per player and shown in place of the score; the label is singular
			// only for the first foul.
			if (currentisfoul == 1)
			{
				if (currentplayer == 0)
				{
					p1fouls++;
					p1scoretext[usingvr].text = string.Empty + p1fouls;
					p1scoretext[usingvr].transform.localScale = p1scoretargetscale;
					if (p1fouls == 1)
					{
						p1scoretext[usingvr].color = Color.red;
						p1breaktext[usingvr].text = "Foul";
					}
					else 
					{
						p1breaktext[usingvr].text = "Fouls";
					}
					if (p1fouls > 1)
					{
						p1scoretargetcolor = Color.red;
					}
					// On a third foul (the count goes above 2), threefoultype 1 forfeits the frame
					// by setting gameiswon. The frame is then awarded in the end-of-frame block
					// below.
					if (p1fouls > 2)
					{
						if (threefoultype == 1)
						{
							frameisforfeit = 1;
							gameiswon = 1;
						}
					}
				}
				else
				{
					p2fouls++;
					p2scoretext[usingvr].text = string.Empty + p2fouls;
					p2scoretext[usingvr].transform.localScale = p1scoretargetscale;
					if (p2fouls == 1)
					{
						p2scoretext[usingvr].color = Color.red;
						p2breaktext[usingvr].text = "Foul";
					}
					else 
					{
						p2breaktext[usingvr].text = "Fouls";
					}
					if (p2fouls > 1)
					{
						p2scoretargetcolor = Color.red;
					}
					if (p2fouls > 2)
					{
						if (threefoultype == 1)
						{
							frameisforfeit = 1;
							gameiswon = 1;
						}
					}
				}
				changecurrentplayer = 1;
			
				// After a scratch the cue ball is reset and aiming starts at stage 1. shotisbreak
				// stays set if nothing was hit, so a missed break can still be treated as a break.
				if (cueballscratched == 1)
				{
					allballs[0].SendMessage("Resetball", 1f);
					gamestage = 1;//cueing direction instead of 0 which is drag and drop
					if (firstballhit != 0)
					{
						shotisbreak = 0;
					}
				}
				else
				{	
					shotisbreak = 0;
					// On a foul without a scratch, a CPU opponent gets the cue ball reset in
					// place, while a human opponent gets ball-in-hand through stage 4 with lifting
					// allowed.
					if (cpushot == 1)
					{
						allballs[0].SendMessage("Resetballinplace", 1f);
						gamestage = 1;//cueing direction instead of 0 which is drag and drop
					}
					else
					{
						ballcanbelifted = 1;
						gamestage = 4;//cue ball needs lifting
					}
				}
			}
			else//its not a foul so cue ball needs lifting
			{
				shotisbreak = 0;
				gamestage = 4;//cue ball needs lifting
			}
		}

//Pool Checks
		if (gametype == 1 || gametype == 2)
		{
			// A free-shot allowance is cancelled once the shooter is on the black.
			if (playerisonblack == 1)
			{
				if (p1freeshots > 0)
				{
					p1freeshots = 0;
				}
			}
			if (cueballscratched == 1)
			{
				currentisfoul = 1;
				foultext[usingvr].text = "FOUL - Cue ball potted";
			}
			if (firstballhit == 0)
			{
				currentisfoul = 1;
				foultext[usingvr].text = "FOUL - No balls hit";
			}
			else
			{
				int firsthitisLegal;//check for foul - first ball hit
				firsthitisLegal = 0;
				for (int h = 0; h < legalballstohit.Length; h++)
				{
					if (legalballstohit[h] == firstballhit)
					{
						firsthitisLegal = 1;
					}
				}
				// While p1freeshots is above 0, hitting an illegal ball first is not a foul.
				if (firsthitisLegal == 0)
				{
					if (p1freeshots < 1)
					{
						currentisfoul = 1;
						foultext[usingvr].text = "FOUL - Illegal ball hit first";
					}
				}
			}
			
			int fullgamewon;
			fullgamewon = 0;
			for (int k = 0; k < ballspotted.Length; k++)//work out what balls have been potted and what the foul bools are
			{
				if (ballspotted[k] == 1)
				{
					int legalpot;
					legalpot = 0;
					for (int l = 0; l < legalballstopot.Length; l++)
					{
						if (legalballstopot[l] == k)
						{
							legalpot = 1;
							ballspotted[k] = 2;
							changecurrentplayer = 0;
							addsmallball(k);
							// The first legal pot other than the 8 assigns groups: a ball below 8
							// gives the shooter type 0, and a ball above 8 gives type 1. For
							// example, potting ball 11 as player 2 sets p2balltype 1 and
							// p1balltype 0.
							if (firstballpotted == 0)
							{
								if (k != 8)
								{
									firstballpotted = k;
									if (firstballpotted < 8)//solids
									{

										if (currentplayer == 0)
										{
											p1balltype = 0;
											p2balltype = 1;
											haschosenballtype = 1;
											currentballtype = 0;
										}
										else
										{
											p1balltype = 1;
											p2balltype = 0;
											haschosenballtype = 1;
											currentballtype = 0;
										}
										ballcanbechanged = 1;
									}
									if (firstballpotted > 8)//stripes
									{

										if (currentplayer == 0)
										{
											p1balltype = 1;
											p2balltype = 0;
											haschosenballtype = 1;
											currentballtype = 1;
										}
										else
										{
											p1balltype = 0;
											p2balltype = 1;
											haschosenballtype = 1;
											currentballtype = 1;
										}
										ballcanbechanged = 1;
									}
								}
							}

							// A legal 8-ball pot with no foul wins the frame for currentplayer.
							if (k == 8 && currentisfoul == 0)//the 8 ball was potted legally
							{
							//game is won.
								gameiswon = 1;
								fullgamewon = 0;
								wonthisframe = currentplayer + 1;
							}
						}
						else if (k == 8)
						{
							if (gameiswon != 1)//8 ball was potted
							{
								fullgamewon = 1;
								ballspotted[k] = 0;
							}
							else 
							{
								ballspotted[k] = 2;
							}
						}
					}
					if (legalpot == 0)
					{
						// A free shot also excuses illegal pots, so they neither foul nor force
						// the turn to pass.
						if (p1freeshots < 1)
						{
							currentisfoul = 1;
							foultext[usingvr].text = "FOUL - Illegal ball potted";
							changecurrentplayer = 1;
							ballspotted[k] = 2;
						}
					}

				}

			}

			// Same clear-spot search as the nine-ball respot, but here the moved ball skips itself
			// through the e != 8 check.
			if (fullgamewon == 1)
			{
				allballs[8].GetComponent<Rigidbody>().isKinematic = true;
				allballs[8].GetComponent<Rigidbody>().freezeRotation = true;
				allballs[8].GetComponent<Rigidbody>().detectCollisions = false;
				allballs[8].GetComponent<Rigidbody>().transform.position = allballs[1].GetComponent<ballslowdown>().originalpos;
				
				int foundspot = 0;
				float d = 0.2f;
				while(foundspot == 0)
				{
					int allballsclear;
					allballsclear = 1;
					for (int e = 0; e < totalnumberofballs; e++)
					{
						float disttocue = Vector3.Distance(allballs[8].position, allballs[e].position);
						if (disttocue < safedisttodrop)
						{	
							if (e != 8)
							{		
								allballsclear = 0;
							}
						}
					}
					  
					if (allballsclear == 1)
					{
						foundspot = 1;
						break;
					}
					else
					{
						if (allballs[8].GetComponent<Rigidbody>().transform.position.x > maxxdisttodrop - 0.2f || allballs[8].GetComponent<Rigidbody>().transform.position.x < -maxxdisttodrop + 0.2f)
						{
							d = -d;
						}
						allballs[8].GetComponent<Rigidbody>().transform.position = new Vector3(allballs[8].GetComponent<Rigidbody>().transform.position.x + d, allballs[8].GetComponent<Rigidbody>().transform.position.y, allballs[8].GetComponent<Rigidbody>().transform.position.z);
			
					}
				}
				
				allballs[8].GetComponent<Rigidbody>().isKinematic = false;
				allballs[8].GetComponent<Rigidbody>().freezeRotation = false;
				allballs[8].GetComponent<Rigidbody>().detectCollisions = true;
				
				ballspotted[8] = 0;//ball can be potted again

				allballs[8].GetComponent<ballslowdown>().isinplay = 1;
			}
			if (currentisfoul == 1)
			{
				// In the free-shot variant a foul gives the opponent a free shot; p2freeshots is
				// consumed in the turn-change block.
				if (gametype == 2)
				{
					p2freeshots = 1;
				}
				changecurrentplayer = 1;
			
				if (cueballscratched == 1)
				{
					allballs[0].SendMessage("Resetball", 1f);
					gamestage = 1;//cueing direction instead of 0 which is drag and drop
					if (firstballhit != 0)
					{
						shotisbreak = 0;
					}
				}
				else
				{					
					shotisbreak = 0;
					// Gametype 1 resets the cue ball for a CPU opponent, while gametype 2 always
					// gives ball-in-hand.
					if (gametype == 1)
					{
						if (cpushot == 1)
						{
							allballs[0].SendMessage("Resetball", 1f);
							gamestage = 1;//cueing direction instead of 0 which is drag and drop
						}
						else
						{
							ballcanbelifted = 1;
							gamestage = 4;//cue ball needs lifting
						}
					}
					else 
					{
						gamestage = 4;//cue ball needs lifting for freeshots gametype
					}

				}
			}
			else//its not a foul so cue ball needs lifting
			{
				shotisbreak = 0;
				gamestage = 4;//cue ball needs lifting
			}
		}

//Snooker Checks
		if (gametype == 3)	
		{

			// currentshotpoints totals this shot's legal pots, and currentfoulpoints keeps the
			// highest value among the balls involved in any foul.
			currentshotpoints = 0; //points scored and foul points of this shot
			currentfoulpoints = 0;
			if (cueballscratched == 1)
			{
				currentisfoul = 1;
				foultext[usingvr].text = "FOUL - Cue ball potted";
				if (currentfoulpoints < ballpointvalue[0])
				{
					currentfoulpoints = (int)ballpointvalue[0];
				}
			}
			if (firstballhit == 0)
			{
				currentisfoul = 1;
				foultext[usingvr].text = "FOUL - No balls hit";
				if (currentfoulpoints < ballpointvalue[0])
				{
					currentfoulpoints = (int)ballpointvalue[0];
				}
			}
			else
			{
				int firsthitisLegal;//check for foul - first ball hit
				firsthitisLegal = 0;
				for (int q = 0; q < legalballstohit.Length; q++)
				{
					if (legalballstohit[q] == firstballhit)
					{
						firsthitisLegal = 1;
					}
				}
				if (firsthitisLegal == 0)
				{
					currentisfoul = 1;
					foultext[usingvr].text = "FOUL - Illegal ball hit first";
					// The foul value is taken from the ball that was wrongly hit first, if it is
					// higher than the value so far.
					if (currentfoulpoints < ballpointvalue[firstballhit])
					{
						currentfoulpoints = (int)ballpointvalue[firstballhit];
					}
				}
			}
			
			for (int r = 0; r < ballspotted.Length; r++)//work out what balls have been potted and what the foul bools are
			{
				if (ballspotted[r] == 1)
				{
					int legalpot;
					legalpot = 0;
					for (int s = 0; s < legalballstopot.Length; s++)
					{
						// Once any foul has been found, no pot on this shot counts as legal.
						if (legalballstopot[s] == r && currentisfoul == 0)
						{
							legalpot = 1;
							ballspotted[r] = 2;
							changecurrentplayer = 0;
							addsmallball(r);
							// shotspotted counts pots of the ball that was hit first, but only
							// after shotsattempted has started counting.
							if (shotsattempted > 0)
							{
								if (r == firstballhit)//first ball was hit so correct shot attempted
								{
									shotspotted += 1;
								}
							}
							currentshotpoints = (int)(currentshotpoints + ballpointvalue[r]);
							// Balls with an index above 15 are respotted when potted on a shot
							// where nextshotisred is 0. Otherwise they stay off the table.
							if (r > 15 && nextshotisred == 0)
							{
								respotsnookerball(r);
								ballspotted[r] = 0;
							}
							else
							{
								ballspotted[r] = 2;
							}
						}
					}
					if (legalpot == 0)
					{
						currentisfoul = 1;
						foultext[usingvr].text = "FOUL - Illegal ball potted";
						if (currentfoulpoints < ballpointvalue[r])
						{
							currentfoulpoints = (int)ballpointvalue[r];
							changecurrentplayer = 1;
						}
						// A ball above index 15 potted by foul is always respotted.
						if (r > 15)
						{
							respotsnookerball(r);
							ballspotted[r] = 0;
						}
						else
						{
							ballspotted[r] = 2;
						}
					}

				}

			}
			if (currentisfoul == 1)
			{
				changecurrentplayer = 1;
			
				if (cueballscratched == 1)
				{
					allballs[0].SendMessage("Resetball", 1f);
					if (firstballhit != 0)
					{
					shotisbreak = 0;
					}
					gamestage = 1;//cueing direction instead of 0 which is drag and drop
				}
				else
				{	
					shotisbreak = 0;
					gamestage = 4; //stop & ready for next shot

				}
				// Foul value is at least 4 and at least the value of chosencolour. For example, if
				// the highest ball involved is worth 2 and chosencolour is worth 5, the opponent
				// receives 5.
				if (currentfoulpoints < 4)//a foul is worth at least 4 points
				{
					currentfoulpoints = 4;
				}
				if (currentfoulpoints < ballpointvalue[chosencolour])
				{
					currentfoulpoints = (int)ballpointvalue[chosencolour];
				}
				if (currentplayer == 0)
				{
					p2score += currentfoulpoints;
					p2scoretext[usingvr].transform.localScale = p1scoretargetscale;
					p2scoretext[usingvr].color = Color.red;
				}
				else
				{
					p1score += currentfoulpoints;
					p1scoretext[usingvr].transform.localScale = p1scoretargetscale;
					p1scoretext[usingvr].color = Color.red;
				}
				p1scoretext[usingvr].text = string.Empty + p1score;
				p2scoretext[usingvr].text = string.Empty + p2score;
			}
			else//its not a foul so cue ball needs lifting
			{
				shotisbreak = 0;
				gamestage = 4; //stop & ready for next shot
			}
			
			int exhaustedpack;
			exhaustedpack = 0;
			// Sums the states of indices 1 to 21. Since each state is at most 2, a total above 41
			// (21 × 2 = 42) is only reached when all 21 are handled.
			for (int w = 1; w < 22; w++)//sum the state of every spottable ball
			{
				exhaustedpack += ballspotted[w];
			}
			if (exhaustedpack > 41)//every spottable ball is marked as potted
			{
				gameiswon = 1;
			}
		}
		
		// A foul replaces the specific reason with a spaced-out banner.
		if (currentisfoul == 1)
		{
			foultext[usingvr].text = "F       O       U       L";
			foultext[usingvr].color = Color.white;
		}
		
		
	//Score Boarding & New player calcs
		if (changecurrentplayer == 1 && (p1freeshots == 0 || cueballscratched == 1))
		{
			breakscore = 0;
			runscore = 0;
			currentplayer++;
			if (currentplayer > 1)
			{
				currentplayer = 0;
				// Both branches set iscpushot from cpushot, so the incoming player's CPU flag
				// becomes the active one.
				if (cpushot == 0)
				{
					iscpushot = 0;
				}
				else
				{
					iscpushot = 1;
				}
				
			}
			else
			{
				if (cpushot == 0)
				{
					iscpushot = 0;
				}
				else
				{
					iscpushot = 1;
				}
			}
			// A new visit in snooker always starts on a red.
			nextshotisred = 1;
			if (gametype == 3)
			{
				p1breaktargetcolor = Color.clear;
				p2breaktargetcolor = Color.clear;
				clearsmallballs();
			}
			
			
			// Moves the incoming player's holder to its home x and pushes the other 8000 units
			// aside, also deactivating it.
			if (currentplayer == 0)
			{
				currentballtype = p1balltype;
				p1holdertargetx = p1holderfirstx;
				p2holdertargetx = p2holderfirstx + 8000;
				p2holder[usingvr].gameObject.active = false;
				p1holder[usingvr].gameObject.active = true;
			}
			else
			{
				currentballtype = p2balltype;
				p2holdertargetx = p2holderfirstx;
				p1holdertargetx = p1holderfirstx - 8000;
				p1holder[usingvr].gameObject.active = false;
				p2holder[usingvr].gameObject.active = true;
			}
			
			// A free shot granted by the foul above is shown as score 1 for the incoming player.
			// It then moves into p1freeshots, which is the flag the foul checks read.
			if (p2freeshots > 0)//just signalled a free shot so prep for it
			{
				if (currentplayer == 0)
				{
					p1score = 1;
					p1scoretext[usingvr].text = "1";
					p1breaktext[usingvr].text = "Free Shot";
					p1scoretargetcolor = Color.white;
					p1breaktargetcolor = Color.white;
				}
				else
				{
					p2score = 1;
					p2scoretext[usingvr].text = "1";
					p2breaktext[usingvr].text = "Free Shot";
					p2scoretargetcolor = Color.white;
					p2breaktargetcolor = Color.white;
				}
				p1freeshots = 1;
				p2freeshots = 0;
			}
		}
		else
		{
			// Keeping the turn uses up a pending free shot and fades the highlight colours.
			if (p1freeshots > 0)
			{
				p1scoretargetcolor = Color.clear;
				p1breaktargetcolor = Color.clear;
				p2scoretargetcolor = Color.clear;
				p2breaktargetcolor = Color.clear;
				p1freeshots = 0;
			}
			
			breakscore += currentshotpoints;
			// runscore grows by totalpotted, which was reset at the start of this method.
			runscore += totalpotted;
			if (gametype != 3)
			{
				if (currentplayer == 0)
				{
					if (p1iscpu == 0)
					{
						// A new best run is stored on the varholder script, saved to PlayerPrefs
						// and shown with the local rank. The rank is p1nextplayer + 1 - ischamp,
						// so p1nextplayer 3 with ischamp 0 shows #4.
						if (runscore > p1bestrun)
						{
							varholder.GetComponent<varholderscript>().p1bestrun = runscore;
							p1bestrun = runscore;
							p1infotext[usingvr].text = "Local Rank : #" + (p1nextplayer+1-varholder.GetComponent<varholderscript>().ischamp) + "\nBest Run :" + p1bestrun;

							PlayerPrefs.SetInt ("p1bestrun", p1bestrun);
						}
					}
				}
				else
				{
					if (p2iscpu == 0)
					{
						if (runscore > p2bestrun)
						{
							varholder.GetComponent<varholderscript>().p2bestrun = runscore;
							p2bestrun = runscore;
							p2infotext[usingvr].text = "Local Rank : Unranked" + "\nBest Run :" + p2bestrun;
							PlayerPrefs.SetInt ("p2bestrun", p2bestrun);
						}
					}
				}
			}
			if (gametype == 3)
			{
				p1breaktargetcolor = Color.clear;
				p2breaktargetcolor = Color.clear;
				
				if (currentplayer == 0)
				{
					p1score += currentshotpoints;
					p1breaktext[usingvr].text = "Break  " + breakscore;
					p1breaktargetcolor = Color.white;
					p1scoretext[usingvr].transform.localScale = p1scoretargetscale;
					if (p1iscpu == 0)
					{
						if (breakscore > p1highestbreak)
						{
							varholder.GetComponent<varholderscript>().p1highestbreak = breakscore;
							p1highestbreak = breakscore;
							p1infotext[usingvr].text = "Local Rank : #" + (p1nextplayer+1-varholder.GetComponent<varholderscript>().ischamp) + "\nHighest Break :" + p1highestbreak;
							PlayerPrefs.SetInt ("p1highestbreak", p1highestbreak);
						}
					}
				}
				else
				{
					p2score += currentshotpoints;
					p2breaktext[usingvr].text = "Break  " + breakscore;
					p2breaktargetcolor = Color.white;
					p2scoretext[usingvr].transform.localScale = p1scoretargetscale;
					if (p2iscpu == 0)
					{
						if (breakscore > p2highestbreak)
						{
							varholder.GetComponent<varholderscript>().p2highestbreak = breakscore;
							p2highestbreak = breakscore;
							p2infotext[usingvr].text = "Local Rank : Unranked" + "\nHighest Break :" + p2highestbreak;
							PlayerPrefs.SetInt ("p2highestbreak", p2highestbreak);
						}
					}
					else
					{
						if (playtype == 3)
						{
							// cpubestbreaks is indexed by p1nextplayer - 1, so this needs
							// p1nextplayer to be at least 1.
							if (breakscore > varholder.GetComponent<varholderscript>().cpubestbreaks[p1nextplayer-1])
							{
								varholder.GetComponent<varholderscript>().cpubestbreaks[p1nextplayer-1] = breakscore;
								p2infotext[usingvr].text = "Local Rank : #" + (p1nextplayer + varholder.GetComponent<varholderscript>().ischamp) + "\nHighest Break :" + varholder.GetComponent<varholderscript>().cpubestbreaks[p1nextplayer-1];
							}
						}
					}
				}
				p1scoretext[usingvr].text = string.Empty + p1score;
				p2scoretext[usingvr].text = string.Empty + p2score;
			}
			// After a scoring visit the next shot alternates. If a red was due and reds remain,
			// the shooter chooses a ball next, starting with chosencolour 16; otherwise a red is
			// due.
			if (nextshotisred == 1 && numberofredsleft > 0)//set up next shot
			{
				nextshotisred = 0;
				ballcanbechanged = 1;	
				chosencolour = 16;
			}
			else
			{
				nextshotisred = 1;
			}
		}
		
		if (gametype == 3)
		{
			// A finished snooker frame with level scores is not won: ball 21 is respotted, play
			// continues and the turn stays.
			if (gameiswon == 1)//snooker game won
			{
				if (p1score != p2score)
				{
					gameiswon = 1;
				}
				else//cant win game, continue play. Spot last snooker again, no foul change cp.
				{
					respotsnookerball(21);
					gameiswon = 0;
					changecurrentplayer = 0;
				}
			}
		}
		
		if (gameiswon == 0)
		{
			// The frame continues, so the next shot's legal targets and the cue materials are
			// prepared for the current player.
			SetupLegalBalls();
			changecues();
		}
		else
		{
			// Both pool branches credit the frame to currentplayer, which at this point is whoever
			// holds the table after the turn-change block.
			if (gametype != 3)
			{
				if (gametype == 0 && frameisforfeit == 1)
				{
					if (currentplayer == 0)
					{
						p1frames++;
						foultext[usingvr].text = p1nametext[usingvr].text.ToUpper() + "   WINS";
					}
					if (currentplayer == 1)
					{
						p2frames++;
						foultext[usingvr].text = p2nametext[usingvr].text.ToUpper() + "   WINS";
					}
				}
				else
				{
					if (currentplayer == 0)
					{
						p1frames++;
						foultext[usingvr].text = p1nametext[usingvr].text.ToUpper() + "   WINS";
					}
					if (currentplayer == 1)
					{
						p2frames++;
						foultext[usingvr].text = p2nametext[usingvr].text.ToUpper() + "   WINS";
					}
				}
			}
			else
			{
				if (p1score > p2score)
				{
					p1frames++;
					foultext[usingvr].text = p1nametext[usingvr].text.ToUpper() + "   WINS";
				}
				if (p2score > p1score)
				{
					p2frames++;
					foultext[usingvr].text = p2nametext[usingvr].text.ToUpper() + "   WINS";
				}
			}
			// Stage 21 starts the end-of-frame sequence, with gamestagetimer reset so it starts
			// timing from zero.
			framestext[usingvr].text = "Frames\n" + p1frames + "  -  " + p2frames;
			foultext[usingvr].color = Color.white;
			gamestagetimer = 0;
			gamestage = 21;
			
			loopfireworks();
			
			changecurrentplayer = 0;
			
			
			// In playtype 3, the first frame lead won over a ranked opponent moves the player up
			// one place. For example, moving from p1nextplayer 6 to 5 sets both maxcue values to 4
			// + (10 - 5) = 9. Beating place 1 instead sets ischamp.
			if (playtype == 3 && p1frames > p2frames && cueawarded == 0 && p1nextplayer > 0)
			{
				foultext[usingvr].text = "Ranking Match Won!";
				foultext[usingvr].color = Color.white;
				gamestagetimer = 0;
				gamestage = 22;			
				loopfireworks();
				if (p1nextplayer > 1)
				{
					p1nextplayer--;
					varholder.GetComponent<varholderscript>().p1nextplayer = p1nextplayer;
					PlayerPrefs.SetInt ("p1nextplayer", p1nextplayer);
					if (p1nextplayer > 0)
					{
						varholder.GetComponent<varholderscript>().p1maxcue =  4 + (10 - varholder.GetComponent<varholderscript>().p1nextplayer);
						varholder.GetComponent<varholderscript>().p2maxcue =  4 + (10 - varholder.GetComponent<varholderscript>().p1nextplayer);
					}
					else
					{
						varholder.GetComponent<varholderscript>().p1maxcue =  14;
						varholder.GetComponent<varholderscript>().p2maxcue =  14;
					}
				}
				else
				{
					if (ischamp != 1)
					{
						ischamp = 1;
						varholder.GetComponent<varholderscript>().ischamp = 1;
						PlayerPrefs.SetInt ("ischamp", 1);
					}
				}
				// cueawarded stops the reward from being given twice in one session.
				cueawarded = 1;//dont get it again
			}
			else
			{
				// Random.Range(0f, 1.99f) cast to int yields 0 or 1, and the turn changes when
				// that differs from currentplayer.
				if (breaktype == 0)//pick at random
				{
					int whowins;
					whowins = (int)Random.Range(0f, 1.99f);
					if (whowins != currentplayer)
					{
						changecurrentplayer = 1;
					}
				}
				// The frame winner is found by comparing the banner with player 1's WINS text.
				// changecurrentplayer then records whether the next breaker is the current player
				// (0) or the other player (1).
				if (breaktype == 1)//winner breaks
				{
					if (foultext[usingvr].text == p1nametext[usingvr].text.ToUpper() + "   WINS")
					{
						if (currentplayer == 0)
						{
							changecurrentplayer = 0;
						}
						else
						{
							changecurrentplayer = 1;
						}
					}
					else
					{
						if (currentplayer == 1)
						{
							changecurrentplayer = 0;
						}
						else
						{
							changecurrentplayer = 1;
						}
					}
				}
				// Loser breaks uses the same banner check with the outcomes inverted.
				if (breaktype == 2)//loser breaks
				{
					if (foultext[usingvr].text == p1nametext[usingvr].text.ToUpper() + "   WINS")
					{
						if (currentplayer == 1)
						{
							changecurrentplayer = 0;
						}
						else
						{
							changecurrentplayer = 1;
						}
					}
					else
					{
						if (currentplayer == 0)
						{
							changecurrentplayer = 0;
						}
						else
						{
							changecurrentplayer = 1;
						}
					}
				}
			}
		}
	}

	
	public void hidefoulbanner()
	{

	}

	/// <summary>
	/// The human cue (index 0) or the CPU cue (index 1) gets the current player's shaft and middle
	/// materials. Renderer.materials returns an array copy, so slot 0 is replaced in that copy and
	/// the whole array is assigned back for the change to apply.
	/// </summary>
	public void changecues()
	{
		if (iscpushot == 0)
		{
			Material[] cueshafts = poolshafts[0].materials;
			cueshafts[0] = poolshaftmaterials[poolcuetypes[currentplayer]];
			poolshafts[0].materials = cueshafts;

			Material[] cuemiddles = poolmiddles[0].materials;
			cuemiddles[0] = poolmiddlematerials[poolmiddletypes[currentplayer]];
			poolmiddles[0].materials = cuemiddles;
		}
		else
		{
			Material[] cueshafts = poolshafts[1].materials;
			cueshafts[0] = poolshaftmaterials[poolcuetypes[currentplayer]];
			poolshafts[1].materials = cueshafts;

			Material[] cuemiddles = poolmiddles[1].materials;
			cuemiddles[0] = poolmiddlematerials[poolmiddletypes[currentplayer]];
			poolmiddles[1].materials = cuemiddles;
		}
	}	
}
