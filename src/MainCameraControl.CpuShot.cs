/*
 * Picks the computer's next shot by sweeping the legal object balls in index order with Unity
 * sphere casts from the cue ball (allballs[0]). For each ball it checks for a clear direct line,
 * then tests 18 pocket targets for a pot. Only while no pot has been accepted does it fall back to
 * the nearest clear ball, then a one-cushion bank off one of four rails, then a straight aim. The
 * decision is left in shared scene objects and fields: cpushottarget, aimsphere,
 * cpuhitpointholder, powerdistancemulti, the camera swivels' targets and, in snooker colour play,
 * the legal-ball lists. Later balls can overwrite earlier choices, so the order of allballs
 * affects the result.
 */
using UnityEngine;

public partial class maincameracontrol : MonoBehaviour
{
	/// <summary>
	/// Chooses the computer's shot by scanning every legal object ball. A pot scores 10 plus the
	/// cut angle over the fourth power of the ball's point value, and the lowest score wins.
	/// Without a pot, the nearest ball with a clear line is hit; failing that, a one-cushion bank
	/// is tried, and as a last resort the ball is aimed at directly. Results are left in
	/// cpushottarget, aimsphere, powerdistancemulti and cpuhitpointholder; the chosen ball's index
	/// (the local chosenball) narrows the snooker colour lists at the end.
	/// </summary>
	public virtual void  cpuchooseshot (  )
	{
		float bestpotscore;
		float nearestcleardistance;
		float shortestbankdistance;
		float clearpath;
		float jitterx = 0;
		float jitterz = 0;
		var cpupocket = 0;
		var chosenball = 0;
		// Default power for direct and last-resort aims. Pots and banks replace it with the summed
		// length of their two legs.
		powerdistancemulti = 9;
		// In snooker (gametype 3), when a colour is due, the legal lists are opened for indices 16
		// through 21 and closed for 1 through 15, so only those six balls are scanned below. Index
		// 0 is left untouched.
		if( ((gametype == 3) && (nextshotisred == 0)) )
		{
			for( var g = 1; (g < 22); g++ )
			{
				if( (g > 15) )
				{
					legalballstohit[g] = g;
					legalballstopot[g] = g;
				}
				else{
					legalballstohit[g] = 0;
					legalballstopot[g] = 0;
				}
			}
		}
		// 5000 acts as "nothing found yet" for both distance searches. Real table distances are
		// expected to stay far below it, and the bank search tests it against 4000.
		shortestbankdistance = 5000;
		// bestpotscore drops only when a pot is accepted, so the later > 175 test reads as "no pot
		// yet". With a point value of at least 1 and a cut under 84 degrees, an accepted score is
		// below 94.
		bestpotscore = 180;
		nearestcleardistance = 5000;
		cpupocket = 0;
		// Iterates by index into allballs, so legalballstohit needs a nonzero entry for each
		// playable ball and allballs must be at least as long. A pot on a later ball replaces an
		// earlier pot only with a strictly lower score.
		for( var i = 0; (i < legalballstohit.Length); i++ )
		{
			if( (legalballstohit[i] > 0) )
			{
				clearpath = 0;
				jitterx = 0;
				jitterz = 0;
				// Up to four jittered sphere casts look for a direct line to the ball. A first hit
				// sets clearpath to 10, which stops further tries. jitterz and jitterx keep
				// the last jitter tried, and later fallback aims reuse it.
				for( var j = 0; (j < 4); j++ )
				{
					if( (clearpath < 5) )
					{
						jitterx = UnityEngine.Random.Range( -0.2f, 0.2f );
						jitterz = UnityEngine.Random.Range( -0.2f, 0.2f );
						var newhitpoint = new Vector3(allballs[i].transform.position.x + jitterx, allballs[i].transform.position.y, allballs[i].transform.position.z + jitterz);
						var newhitpointvector = ( newhitpoint - allballs[0].transform.position );
						var newhitpointnormalised = newhitpointvector.normalized;
						RaycastHit hit;
						// The cast uses radius 0.22 and a reach of 400 on lineLayerMask. The try
						// succeeds only if the first collider struck has the same tag as the
						// target ball, so another ball in the way fails it.
						var directlinehit = Physics.SphereCast( allballs[0].transform.position, 0.22f, newhitpointnormalised, out hit, 400f, lineLayerMask.value );
						if( directlinehit )
						{
							if( (hit.collider.tag == allballs[i].GetComponent<Collider>().tag) )
							{
								clearpath = 10;
								if( (autocam == 1) )
								{
									// The swivels receive the Transform reference, not a position;
									// cpushottarget itself is moved further down in this method.
									ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
								}
								cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
							}
						}
					}
				}
				// Each of the 18 pocket targets is tried as a pot for ball i, so pockettargets
				// must hold at least 18 entries.
				for( var l = 0; (l < 18); l++ )
				{
					var pocketpathhits = 0;
					var potrejected = 0;
					var balldirection = pockettargets[l].transform.position - allballs[i].transform.position;
					var balldirectionnormalised = balldirection.normalized;
					RaycastHit pockethit;
					// A radius-0.2 cast from the object ball toward the pocket target, limited to
					// their distance. Any hit on lineLayerMask drops this pocket.
					var pocketpathblocked = Physics.SphereCast( allballs[i].transform.position, 0.2f, balldirectionnormalised, out pockethit, balldirection.magnitude, lineLayerMask.value );
					if( !pocketpathblocked )
					{
						// Eleven wider sweeps with radii from 0.16 (f = 1) to 0.26 (f = 11). A
						// single hit in any of them rejects the pocket.
						for( var f = 1; (f < 12); f++ )
						{
							RaycastHit hit;
							var widerpathhit = Physics.SphereCast( allballs[i].transform.position, 0.15f + (f * 0.01f), balldirectionnormalised, out hit, balldirection.magnitude, lineLayerMask.value );
							if( widerpathhit )
							{
								pocketpathhits++;
							}
						}
						if( (pocketpathhits == 0) )
						{
							var ghostballdirection = pockettargets[l].transform.position - allballs[i].transform.position;
							var ghostballdirectionnormalised = ghostballdirection.normalized;
							var ghostballgap = 0;
							// Ghost ball position: the aim point sits 0.45 beyond the object ball,
							// on the far side from the pocket. For example, with the pocket 2
							// away, this places it 2.45 back from the pocket along the same line.
							// ghostballgap is always 0 here.
							var ghostballpos = pockettargets[l].transform.position - ( ghostballdirection.magnitude + ( 0.45f + ghostballgap ) ) * ghostballdirectionnormalised;
							// clearball1 is moved to and shown at every candidate ghost position
							// that survives the path checks. After the scan it therefore marks the
							// last candidate tested, not necessarily the chosen one.
							clearball1.transform.position = ghostballpos;
							clearball1.GetComponent<Renderer>().enabled = true;
							var ghostballdirection2 = ghostballpos - allballs[0].transform.position;
							var ghostballdirectionnormalised2 = ghostballdirection2.normalized;
							// For pocket indices 3, 4, 5, 12, 13 and 14, the ball-to-pocket line
							// is compared with +x. An angle under 30 or over 170 degrees marks the
							// pot rejected unless the ball is within 0.02 of the target. For
							// example, a ball heading straight along +x gives 0 degrees and is
							// rejected. The casts below still run, but a rejected pot cannot be
							// accepted.
							if( ((l == 3) || (l == 4) || (l == 5) || (l == 12) || (l == 13) || (l == 14)) )
							{
								var pocketangle = Vector3.Angle( balldirection, new Vector3( 1, 0, 0) );
								if( ((pocketangle < 30) || (pocketangle > 170)) )
								{
									if( (balldirection.magnitude > 0.02f) )
									{
										potrejected = 1;
									}
								}
							}
							// If the ghost ball lies farther from the cue ball than the object
							// ball does, the pot is rejected and no casts are made. This drops
							// cuts whose contact point is on the object ball's far side as seen
							// from the cue ball.
							if( (Vector3.Distance( allballs[0].transform.position, ghostballpos ) > Vector3.Distance( allballs[0].transform.position, allballs[i].transform.position )) )
							{
								potrejected = 1;
							}
							else{
								var clearcasts = 0;
								// Nine casts toward the ghost ball on ballLayerMask, with radii
								// from 0.14 to 0.22. clearcasts counts each cast that either
								// misses everything or first strikes the target's tag. It can pass
								// 8 only on the ninth cast, and only if none of the nine struck
								// another ball, so only that widest cast can accept the pot.
								for( var p = 1; (p < 10); p++ )
								{
									RaycastHit hit;
									var ghostcasthit = Physics.SphereCast( allballs[0].transform.position, 0.13f + (p * 0.01f), ghostballdirectionnormalised2, out hit, 400f, ballLayerMask.value );
									if( ghostcasthit )
									{
										if( (hit.collider.tag == allballs[i].GetComponent<Collider>().tag) )
										{
											clearcasts++;
											var ghostballangle = Vector3.Angle( ghostballdirection2, balldirection );
											// Score example: a 20 degree cut on a ball worth 2
											// gives 10 + 20 / 16 = 11.25, while the same cut on a
											// ball worth 1 gives 30. Higher-valued balls therefore
											// win unless their cuts are much thinner. A point
											// value of 0 gives an infinite or NaN score, and
											// neither compares lower.
											var potscore = 10 + Vector3.Angle( ghostballdirection2, balldirection ) / ( ballpointvalue[i] * ballpointvalue[i] * ballpointvalue[i] * ballpointvalue[i] );
											// Acceptance needs all four: a cut under 84 degrees, a
											// score better than any earlier pot, no pocket-angle
											// rejection, and all nine casts clear.
											if( ((ghostballangle < 84) && (potscore < bestpotscore) && (potrejected == 0) && (clearcasts > 8)) )
											{
												bestpotscore = potscore;
												cpupocket = 1;
												aimsphere.transform.position = pockettargets[l].transform.position;
												// Power is the length of both legs: cue ball to
												// ghost ball plus object ball to pocket.
												powerdistancemulti = Vector3.Distance( ghostballpos, allballs[0].transform.position ) + Vector3.Distance( allballs[i].transform.position, pockettargets[l].transform.position );
												// Random elevation for the hit-point holder between
												// -8 and 36 degrees. Its y angle is taken unchanged
												// from hitpointholderrotatey.
												hitpointholderrotatex = UnityEngine.Random.Range( -8f, 36f );
												cpuhitpointholder.transform.localRotation = Quaternion.Euler( hitpointholderrotatex, hitpointholderrotatey, 0 );
												// For playtype 3 the ghost position gets random
												// error scaled by p1nextplayerfloat; with a value of
												// 4, each of x and z shifts by up to ±0.01. The
												// power was measured before this shift, so only the
												// aim changes.
												if( (playtype == 3) )
												{
													ghostballpos = new Vector3(ghostballpos.x + UnityEngine.Random.Range( (-0.0025f * p1nextplayerfloat), (0.0025f * p1nextplayerfloat) ), ghostballpos.y, ghostballpos.z + UnityEngine.Random.Range( (-0.0025f * p1nextplayerfloat), (0.0025f * p1nextplayerfloat) ));
												}
												cpushottarget.transform.position = ghostballpos;
												if( (autocam == 1) )
												{
													ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												}
												cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												// chosenball only ever holds the current or an
												// earlier index, so it never exceeds i here. This
												// therefore sets it to i unless it already equals i.
												if( ((chosenball == 0) || (chosenball < i)) )
												{
													chosenball = i;
												}
											}
										}
									}
									else{
										clearcasts++;
									}
								}
							}
						}
					}
				}
				// Fallbacks run only while no pot has been accepted for this or any earlier ball.
				// Once one has, later balls are checked only for better pots.
				if( (bestpotscore > 175) )
				{
					// The nearest ball reached by a clear direct line wins; strict < lets the
					// first of equal distances keep it. The aim reuses the jitter of the
					// successful cast, since the jitter loop stops changing jitterx and jitterz
					// after a hit.
					if( ( ( clearpath > 5 ) && ( Vector3.Distance( allballs[0].transform.position, allballs[i].transform.position ) < nearestcleardistance ) ) )
					{
						nearestcleardistance = Vector3.Distance( allballs[0].transform.position, allballs[i].transform.position );
						hitpointholderrotatex = UnityEngine.Random.Range( -8f, 36f );
						cpuhitpointholder.transform.localRotation = Quaternion.Euler( hitpointholderrotatex, hitpointholderrotatey, 0 );
						var jitteredaim = new Vector3(allballs[i].transform.position.x + jitterx, allballs[i].transform.position.y, allballs[i].transform.position.z + jitterz);
						cpushottarget.transform.position = jitteredaim;
						// The direct hit takes the default power, not that of an earlier ball's bank.
						powerdistancemulti = 9;
						if( (autocam == 1) )
						{
							ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
						}
						cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
						chosenball = i;
					}
					// The bank shot is tried only when no earlier ball set chosenball. That
					// value stays 0 only while the chosen index is 0, which a legal ball never is.
					if( (chosenball == 0) )
					{
						{
							// Bank search for ball i. railratio compares the two balls' distances
							// from a rail, and the bounce point is placed along the rail at half
							// that ratio of the gap between them in the other axis. When the ratio
							// exceeds 1, it is inverted and measured from the other ball.
							var railpoint = new Vector3(0, 0, 0);
							float railratio;
							// Above 4000 means no bank has been stored. Storing one also sets
							// chosenball, which for any index above 0 keeps later balls out of
							// this search.
							if( (shortestbankdistance > 4000) )
							{
								// Only n = 0 to 3 do any work, one per rail: x =
								// +maxxdistfordouble, x = -maxxdistfordouble, z =
								// -maxzdistfordouble and z = +maxzdistfordouble. Other values of n
								// pass through untouched.
								for( var n = 0; (n < 18); n++ )
								{
									if( (n == 0) )
									{
										if( (allballs[i].transform.position.z < allballs[0].transform.position.z) )
										{
											// Example: cue ball at x 0, z 2 and object ball at x
											// 0, z 0, with maxxdistfordouble 4. Both are 4 from
											// the rail, so railratio is 1 and the rail point lands
											// at z 0 + 2 × 0.5 = 1, midway between them.
											railratio = 1f * ( ( maxxdistfordouble - allballs[i].transform.position.x ) / ( maxxdistfordouble - allballs[0].transform.position.x ) );
											railpoint = new Vector3(maxxdistfordouble, allballs[0].transform.position.y, allballs[i].transform.position.z + ( ( allballs[0].transform.position.z - allballs[i].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											if( (railratio > 1f) )
											{
												// Inverted case: cue ball at x 2, z 2 and object
												// ball at x 0, z 0, with the rail at 4. The first
												// ratio is 4 / 2 = 2, so it becomes 2 / 4 = 0.5, and
												// the point sits at z 2 - 2 × 0.25 = 1.5.
												railratio = 1f * ( ( maxxdistfordouble - allballs[0].transform.position.x ) / ( maxxdistfordouble - allballs[i].transform.position.x ) );
												railpoint = new Vector3(maxxdistfordouble, allballs[0].transform.position.y, allballs[0].transform.position.z - ( ( allballs[0].transform.position.z - allballs[i].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											}
										}
										else{
											railratio = 1f * ( ( maxxdistfordouble - allballs[i].transform.position.x ) / ( maxxdistfordouble - allballs[0].transform.position.x ) );
											railpoint = new Vector3(maxxdistfordouble, allballs[0].transform.position.y, allballs[i].transform.position.z - ( ( allballs[i].transform.position.z - allballs[0].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											if( (railratio > 1f) )
											{
												railratio = 1f * ( ( maxxdistfordouble - allballs[0].transform.position.x ) / ( maxxdistfordouble - allballs[i].transform.position.x ) );
												railpoint = new Vector3(maxxdistfordouble, allballs[0].transform.position.y, allballs[0].transform.position.z + ( ( allballs[i].transform.position.z - allballs[0].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											}
										}
										// Each leg is swept twice, at radii 0.19 and 0.22, on
										// ballLayerMask: cue ball to rail point and object ball to
										// rail point. A hit on either leg in either pass blocks
										// this rail.
										var bankblocked = 0;
										for( var o = 1; (o < 3); o++ )
										{
											var cuelegtorail = railpoint - allballs[0].transform.position;
											var cuelegtorailnormalised = cuelegtorail.normalized;
											RaycastHit hit;
											var cuelegblocked = Physics.SphereCast( allballs[0].transform.position, 0.16f + (o * 0.03f), cuelegtorailnormalised, out hit, cuelegtorail.magnitude, ballLayerMask.value );
											if( cuelegblocked )
											{
												bankblocked = 1;
											}
											var balllegtorail = railpoint - allballs[i].transform.position;
											var balllegtorailnormalised = balllegtorail.normalized;
											RaycastHit hit2;
											var balllegblocked = Physics.SphereCast( allballs[i].transform.position, 0.16f + (o * 0.03f), balllegtorailnormalised, out hit2, balllegtorail.magnitude, ballLayerMask.value );
											if( balllegblocked )
											{
												bankblocked = 1;
											}
										}
										if( (bankblocked == 1) )
										{
											// continue ends only this n; the remaining rails are
											// still tried.
											continue;
										}
										else{
											// Among the unblocked rails of this ball, the rail
											// point nearest the object ball is kept, and power
											// becomes the sum of both legs. The hit-point holder
											// is not re-rotated for a bank, so it keeps its
											// earlier angle.
											if( (shortestbankdistance > Vector3.Distance( allballs[i].transform.position, railpoint )) )
											{
												cpushottarget.transform.position = railpoint;
												if( (autocam == 1) )
												{
													ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												}
												cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												shortestbankdistance = Vector3.Distance( allballs[i].transform.position, railpoint );
												chosenball = i;
												powerdistancemulti = Vector3.Distance( railpoint, allballs[0].transform.position ) + Vector3.Distance( allballs[i].transform.position, railpoint );
											}
										}
									}
									if( (n == 1) )
									{
										if( (allballs[i].transform.position.z < allballs[0].transform.position.z) )
										{
											// Mirror of the n = 0 case for the rail at
											// -maxxdistfordouble. Adding maxxdistfordouble gives
											// each ball's distance from that rail.
											railratio = ( allballs[0].transform.position.x + maxxdistfordouble ) / ( allballs[i].transform.position.x + maxxdistfordouble );
											railpoint = new Vector3(-maxxdistfordouble, allballs[0].transform.position.y, allballs[0].transform.position.z - ( ( allballs[0].transform.position.z - allballs[i].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											if( (railratio > 1f) )
											{
												railratio = ( allballs[i].transform.position.x + maxxdistfordouble ) / ( allballs[0].transform.position.x + maxxdistfordouble );
												railpoint = new Vector3(-maxxdistfordouble, allballs[0].transform.position.y, allballs[i].transform.position.z + ( ( allballs[0].transform.position.z - allballs[i].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											}
										}
										else{
											railratio = ( allballs[0].transform.position.x + maxxdistfordouble ) / ( allballs[i].transform.position.x + maxxdistfordouble );
											railpoint = new Vector3(-maxxdistfordouble, allballs[0].transform.position.y, allballs[0].transform.position.z + ( ( allballs[i].transform.position.z - allballs[0].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											if( (railratio > 1f) )
											{
												railratio = ( allballs[i].transform.position.x + maxxdistfordouble ) / ( allballs[0].transform.position.x + maxxdistfordouble );
												railpoint = new Vector3(-maxxdistfordouble, allballs[0].transform.position.y, allballs[i].transform.position.z - ( ( allballs[i].transform.position.z - allballs[0].transform.position.z ) * ( railratio * 1 * 0.5f ) ));
											}
										}
										var bankblocked = 0;
										for( var o = 1; (o < 3); o++ )
										{
											var cuelegtorail = railpoint - allballs[0].transform.position;
											var cuelegtorailnormalised = cuelegtorail.normalized;
											RaycastHit hit;
											var cuelegblocked = Physics.SphereCast( allballs[0].transform.position, 0.16f + (o * 0.03f), cuelegtorailnormalised, out hit, cuelegtorail.magnitude, ballLayerMask.value );
											if( cuelegblocked )
											{
												bankblocked = 1;
											}
											var balllegtorail = railpoint - allballs[i].transform.position;
											var balllegtorailnormalised = balllegtorail.normalized;
											RaycastHit hit2;
											var balllegblocked = Physics.SphereCast( allballs[i].transform.position, 0.16f + (o * 0.03f), balllegtorailnormalised, out hit2, balllegtorail.magnitude, ballLayerMask.value );
											if( balllegblocked )
											{
												bankblocked = 1;
											}
										}
										if( (bankblocked == 1) )
										{
											continue;
										}
										else{
											if( (shortestbankdistance > Vector3.Distance( allballs[i].transform.position, railpoint )) )
											{
												cpushottarget.transform.position = railpoint;
												if( (autocam == 1) )
												{
													ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												}
												cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												shortestbankdistance = Vector3.Distance( allballs[i].transform.position, railpoint );
												chosenball = i;
												powerdistancemulti = Vector3.Distance( railpoint, allballs[0].transform.position ) + Vector3.Distance( allballs[i].transform.position, railpoint );
											}
										}
									}
									if( (n == 2) )
									{
										if( (allballs[i].transform.position.x < allballs[0].transform.position.x) )
										{
											// For the rail at z = -maxzdistfordouble, x and z swap
											// roles: the z distances set the ratio and the point
											// slides along x.
											railratio = ( allballs[0].transform.position.z + maxzdistfordouble ) / ( allballs[i].transform.position.z + maxzdistfordouble );
											railpoint = new Vector3(allballs[0].transform.position.x - ( ( allballs[0].transform.position.x - allballs[i].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, -maxzdistfordouble);
											if( (railratio > 1f) )
											{
												railratio = ( allballs[i].transform.position.z + maxzdistfordouble ) / ( allballs[0].transform.position.z + maxzdistfordouble );
												railpoint = new Vector3(allballs[i].transform.position.x + ( ( allballs[0].transform.position.x - allballs[i].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, -maxzdistfordouble);
											}
										}
										else{
											railratio = ( allballs[i].transform.position.z + maxzdistfordouble ) / ( allballs[0].transform.position.z + maxzdistfordouble );
											railpoint = new Vector3(allballs[i].transform.position.x - ( ( allballs[i].transform.position.x - allballs[0].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, -maxzdistfordouble);
											if( (railratio > 1f) )
											{
												railratio = ( allballs[0].transform.position.z + maxzdistfordouble ) / ( allballs[i].transform.position.z + maxzdistfordouble );
												railpoint = new Vector3(allballs[0].transform.position.x + ( ( allballs[i].transform.position.x - allballs[0].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, -maxzdistfordouble);
											}
										}
										var bankblocked = 0;
										for( var o = 1; (o < 3); o++ )
										{
											var cuelegtorail = railpoint - allballs[0].transform.position;
											var cuelegtorailnormalised = cuelegtorail.normalized;
											RaycastHit hit;
											var cuelegblocked = Physics.SphereCast( allballs[0].transform.position, 0.16f + (o * 0.03f), cuelegtorailnormalised, out hit, cuelegtorail.magnitude, ballLayerMask.value );
											if( cuelegblocked )
											{
												bankblocked = 1;
											}
											var balllegtorail = railpoint - allballs[i].transform.position;
											var balllegtorailnormalised = balllegtorail.normalized;
											RaycastHit hit2;
											var balllegblocked = Physics.SphereCast( allballs[i].transform.position, 0.16f + (o * 0.03f), balllegtorailnormalised, out hit2, balllegtorail.magnitude, ballLayerMask.value );
											if( balllegblocked )
											{
												bankblocked = 1;
											}
										}
										if( (bankblocked == 1) )
										{
											continue;
										}
										else{
											if( (shortestbankdistance > Vector3.Distance( allballs[i].transform.position, railpoint )) )
											{
												cpushottarget.transform.position = railpoint;
												if( (autocam == 1) )
												{
													ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												}
												cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												shortestbankdistance = Vector3.Distance( allballs[i].transform.position, railpoint );
												chosenball = i;
												powerdistancemulti = Vector3.Distance( railpoint, allballs[0].transform.position ) + Vector3.Distance( allballs[i].transform.position, railpoint );
											}
										}
									}
									if( (n == 3) )
									{
										if( (allballs[i].transform.position.x < allballs[0].transform.position.x) )
										{
											// Same for the rail at +maxzdistfordouble. Subtracting
											// it gives negative distances for balls inside that
											// rail, and their ratio still comes out positive.
											railratio = ( allballs[0].transform.position.z - maxzdistfordouble ) / ( allballs[i].transform.position.z - maxzdistfordouble );
											railpoint = new Vector3(allballs[0].transform.position.x - ( ( allballs[0].transform.position.x - allballs[i].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, maxzdistfordouble);
											if( (railratio > 1f) )
											{
												railratio = ( allballs[i].transform.position.z - maxzdistfordouble ) / ( allballs[0].transform.position.z - maxzdistfordouble );
												railpoint = new Vector3(allballs[i].transform.position.x + ( ( allballs[0].transform.position.x - allballs[i].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, maxzdistfordouble);
											}
										}
										else{
											railratio = ( allballs[i].transform.position.z - maxzdistfordouble ) / ( allballs[0].transform.position.z - maxzdistfordouble );
											railpoint = new Vector3(allballs[i].transform.position.x - ( ( allballs[i].transform.position.x - allballs[0].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, maxzdistfordouble);
											if( (railratio > 1f) )
											{
												railratio = ( allballs[0].transform.position.z - maxzdistfordouble ) / ( allballs[i].transform.position.z - maxzdistfordouble );
												railpoint = new Vector3(allballs[0].transform.position.x + ( ( allballs[i].transform.position.x - allballs[0].transform.position.x ) * ( railratio * 1 * 0.5f ) ), allballs[0].transform.position.y, maxzdistfordouble);
											}
										}
										var bankblocked = 0;
										for( var o = 1; (o < 3); o++ )
										{
											var cuelegtorail = railpoint - allballs[0].transform.position;
											var cuelegtorailnormalised = cuelegtorail.normalized;
											RaycastHit hit;
											var cuelegblocked = Physics.SphereCast( allballs[0].transform.position, 0.16f + (o * 0.03f), cuelegtorailnormalised, out hit, cuelegtorail.magnitude, ballLayerMask.value );
											if( cuelegblocked )
											{
												bankblocked = 1;
											}
											var balllegtorail = railpoint - allballs[i].transform.position;
											var balllegtorailnormalised = balllegtorail.normalized;
											RaycastHit hit2;
											var balllegblocked = Physics.SphereCast( allballs[i].transform.position, 0.16f + (o * 0.03f), balllegtorailnormalised, out hit2, balllegtorail.magnitude, ballLayerMask.value );
											if( balllegblocked )
											{
												bankblocked = 1;
											}
										}
										if( (bankblocked == 1) )
										{
											continue;
										}
										else{
											if( (shortestbankdistance > Vector3.Distance( allballs[i].transform.position, railpoint )) )
											{
												cpushottarget.transform.position = railpoint;
												if( (autocam == 1) )
												{
													ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												}
												cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
												shortestbankdistance = Vector3.Distance( allballs[i].transform.position, railpoint );
												chosenball = i;
												powerdistancemulti = Vector3.Distance( railpoint, allballs[0].transform.position ) + Vector3.Distance( allballs[i].transform.position, railpoint );
											}
										}
									}
								}
							}
							// Last resort when no bank was stored and nothing is chosen: aim
							// straight at the object ball, using the jitter left from its last
							// direct-line try. Setting chosenball keeps later balls out of the
							// bank and last-resort steps, though a later clear line or pot can
							// still replace this aim.
							if( (shortestbankdistance > 4000) )
							{
								if( (chosenball == 0) )
								{
									{
										hitpointholderrotatex = UnityEngine.Random.Range( -8f, 36f );
										cpuhitpointholder.transform.localRotation = Quaternion.Euler( hitpointholderrotatex, hitpointholderrotatey, 0 );
										var jitteredaim = new Vector3(allballs[i].transform.position.x + jitterx, allballs[i].transform.position.y, allballs[i].transform.position.z + jitterz);
										cpushottarget.transform.position = jitteredaim;
										if( (autocam == 1) )
										{
											ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
										}
										cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
										chosenball = i;
									}
								}
							}
						}
					}
				}
			}
		}
		// shotsattempted counts only shots where a pot was chosen.
		if( (cpupocket == 1) )
		{
			shotsattempted++;
		}
		// The legal lists are cut down to the chosen colour, and it is announced through
		// Setballcolour. If nothing was chosen, chosenball is 0 and every entry is cleared
		// without a colour being set.
		if( ((gametype == 3) && (nextshotisred == 0)) )
		{
			for( var q = 1; (q < 22); q++ )
			{
				// Only one index can match, so Setballcolour is called at most once.
				if( (q == chosenball) )
				{
					legalballstohit[q] = q;
					legalballstopot[q] = q;
					chosencolour = chosenball;
					Setballcolour(chosencolour);
				}
				else{
					legalballstohit[q] = 0;
					legalballstopot[q] = 0;
				}
			}
		}
		// On a snooker break, the aim is replaced by whichever of balls 3 and 13 is nearer the cue
		// ball, with ties going to 13. The jitter applied is whatever the last scanned legal ball
		// left, and powerdistancemulti and aimsphere keep the values set above.
		if( ((shotisbreak == 1) && (gametype == 3)) )
		{
			var distwhite3 = Vector3.Distance( allballs[0].transform.position, allballs[3].transform.position );
			var distwhite13 = Vector3.Distance( allballs[0].transform.position, allballs[13].transform.position );
			if( ( distwhite3 < distwhite13 ))
			{
				cpushottarget.transform.position = new Vector3(allballs[3].transform.position.x + jitterx, allballs[3].transform.position.y, allballs[3].transform.position.z + jitterz);
				if( (autocam == 1) )
				{
					ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
				}
				cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
			}
			else{
				cpushottarget.transform.position = new Vector3(allballs[13].transform.position.x + jitterx, allballs[13].transform.position.y, allballs[13].transform.position.z + jitterz);
				if( (autocam == 1) )
				{
					ballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
				}
				cpuballfollowerswivel.GetComponent<looakatsmooth>().targetsw = cpushottarget.transform;
			}
		}
	}
}
