/*
 * Puts balls back on the table after they leave play, and runs six particle-system fireworks that
 * react to a potted ball. cpuplacecueball and respotsnookerball follow one pattern: make the
 * ball's rigidbody kinematic with collisions off, move its transform until no other ball is within
 * safedisttodrop, then restore physics and mark the ball in play through ballspotted and
 * ballslowdown.isinplay. checkballfocus runs with a potted ball's index. It tints the centre
 * holder image, fires the firework nearest that ball through pfireworks, and moves nowinfocus on.
 * pfireworks schedules stopfireworks 0.1 s later. The fireworks code indexes newfireworks and
 * fireworksareon from 0 to 5, so both need six entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class maincameracontrol : MonoBehaviour 
{

    /// <summary>
    /// Places the cue ball at a random point chosen by gametype and shotisbreak, then redraws until
    /// the point is clear. The loop has no try limit, so it only ends once a clear point is drawn.
    /// </summary>
    public virtual void cpuplacecueball () {
        // Physics is switched off so that moving the transform while testing spots cannot push or
        // hit other balls.
        allballs[0].GetComponent<Rigidbody>().isKinematic = true;
        allballs[0].GetComponent<Rigidbody>().freezeRotation = true;
        allballs[0].GetComponent<Rigidbody>().detectCollisions = false;
        // aiscue is fixed at 0, so the block always runs; the Dropball message below is sent
        // either way.
        var aiscue = 0;
        if (aiscue == 0) {
            if (gametype == 0) {
            if (shotisbreak == 1) {
            // On a break x is drawn from -0.8 × maxxdisttodrop up to breaklinedist, e.g.
            // maxxdisttodrop 10 and breaklinedist -6 give x in [-8, -6]; z always stays within
            // ±0.7 × maxzdisttodrop.
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            } else {
            // Gametype 0 off the break is the only case where x is not capped by breaklinedist: it
            // uses ±0.7 × maxxdisttodrop.
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.7f, maxxdisttodrop * 0.7f), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            };
            };
            if (gametype == 1) {
            if (shotisbreak == 1) {
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            } else {
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            };
            };
            if (gametype == 2) {
            if (shotisbreak == 1) {
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            } else {
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            };
            };
            if (gametype == 3) {
            if (shotisbreak == 1) {
            // Random.Range with equal bounds returns breaklinedist, so on a gametype 3 break only
            // z varies.
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(breaklinedist, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            } else {
            allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
            };
            };
            var inplay = 0;
            while (inplay == 0) {
                // The flag is inverted from its name: 1 means no other ball is too close.
                var notsafe = 1;
                for (var t = 0; t < totalnumberofballs; t++) {
                    var thedist = Vector3.Distance(allballs[0].position, allballs[t].position);
                    if ((thedist < safedisttodrop) && (t != 0)) {
                        notsafe = 0;
                    };
                };
                if ((gametype == 2) || (gametype == 3)) {
                    // Gametypes 2 and 3 also need the point within breakcircledist of
                    // (breaklinedist, 0) on the table plane. On a gametype 3 break x is already
                    // breaklinedist, so this reduces to |z| ≤ breakcircledist.
                    var thedistfc = Vector3.Distance(allballs[0].position, new Vector3(breaklinedist, allballs[0].position.y, 0));
                    if (thedistfc > breakcircledist) {
                        notsafe = 0;
                    };
                };
                if (notsafe == 1) {
                    inplay = 1;
                } else {
                    // These redraw branches repeat the first placement above; both copies must
                    // change together or retries will use different ranges.
                    if (gametype == 0) {
                    if (shotisbreak == 1) {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    } else {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.7f, maxxdisttodrop * 0.7f), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    };
                    };
                    if (gametype == 1) {
                    if (shotisbreak == 1) {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    } else {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    };
                    };
                    if (gametype == 2) {
                    if (shotisbreak == 1) {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    } else {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    };
                    };
                    if (gametype == 3) {
                    if (shotisbreak == 1) {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(breaklinedist, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    } else {
                    allballs[0].GetComponent<Rigidbody>().transform.position = new Vector3(UnityEngine.Random.Range(-maxxdisttodrop * 0.8f, breaklinedist), allballs[0].GetComponent<Rigidbody>().transform.position.y, UnityEngine.Random.Range(-maxzdisttodrop * 0.7f, maxzdisttodrop * 0.7f));
                    };
                    };
                };
            };
            // Physics comes back only after a clear spot is found, so the ball never simulates
            // while overlapping another.
            allballs[0].GetComponent<Rigidbody>().isKinematic = false;
            allballs[0].GetComponent<Rigidbody>().freezeRotation = false;
            allballs[0].GetComponent<Rigidbody>().detectCollisions = true;
            ballspotted[0] = 0;
            allballs[0].GetComponent<ballslowdown>().isinplay = 1;
        };
        // Sends Dropball with 0.1 to the cue ball's GameObject, where a component with that method
        // handles it.
        allballs[0].SendMessage("Dropball", 0.1f);
    }

    /// <summary>
    /// Respots a ball in three stages: its own original spot, then the original spots of balls
    /// 16–21, then a slide along x from its own spot until clear.
    /// </summary>
    public virtual void respotsnookerball (Int32 theball) {
        allballs[theball].GetComponent<Rigidbody>().isKinematic = true;
        allballs[theball].GetComponent<Rigidbody>().freezeRotation = true;
        allballs[theball].GetComponent<Rigidbody>().detectCollisions = false;
        var chosenspot = 0;
        var freespot = 0;
        // The ball first tries its own original spot. chosenspot holds the chosen ball index, and 0
        // means no spot has been found yet.
        allballs[theball].GetComponent<Rigidbody>().transform.position = allballs[theball].GetComponent<ballslowdown>().originalpos;
        // Step in x for the final sliding fallback.
        var wiggleroom = .2f;
        var safetodrop = 1;
        // A spot is clear only if every other ball is at least safedisttodrop away.
        for (var t = 0; t < totalnumberofballs; t++) {
            var thedist = Vector3.Distance(allballs[theball].position, allballs[t].position);
            if ((thedist < safedisttodrop) && (t != theball)) {
                safetodrop = 0;
            };
        };
        if (safetodrop == 1) {
            chosenspot = theball;
        };
        freespot = 0;
        if (chosenspot == 0) {
            // The first pass tries spots 16–21 in ascending order and keeps only clear spots with
            // a lower index than theball. Each such spot overwrites the last, so the highest clear
            // lower spot wins. For example, with theball 20 and spots 16 and 18 clear, chosenspot
            // ends as 18.
            for (var spot = 16; spot < 22; spot++) {
                allballs[theball].GetComponent<Rigidbody>().transform.position = allballs[spot].GetComponent<ballslowdown>().originalpos;
                var spotissafe = 1;
                for (var t = 0; t < totalnumberofballs; t++) {
                    var thedist = Vector3.Distance(allballs[theball].position, allballs[t].position);
                    if ((thedist < safedisttodrop) && (t != theball)) {
                        spotissafe = 0;
                    };
                };
                if (spotissafe == 1) {
                    if ((spot < theball) && (spot > freespot)) {
                        freespot = spot;
                        chosenspot = spot;
                    } else if ((spot < theball) && (freespot == 0)) {
                        freespot = spot;
                        chosenspot = spot;
                    };
                };
            };
            if (chosenspot > 0) {
                // The test moves left the ball at the last spot tried, so it is moved back onto
                // the chosen one.
                allballs[theball].GetComponent<Rigidbody>().transform.position = allballs[chosenspot].GetComponent<ballslowdown>().originalpos;
            };
        };
        freespot = 0;
        // The second pass runs when no lower spot was clear, e.g. for theball 16, which has no
        // lower spot. Here any clear spot counts and the last clear one in 16–21 wins.
        if (chosenspot == 0) {
            for (var spot = 16; spot < 22; spot++)
            {
                allballs[theball].GetComponent<Rigidbody>().transform.position = allballs[spot].GetComponent<ballslowdown>().originalpos;
                var spotissafe = 1;
                for (var t = 0; t < totalnumberofballs; t++)
                {
                    var thedist = Vector3.Distance(allballs[theball].position, allballs[t].position);
                    if ((thedist < safedisttodrop) && (t != theball))
                    {
                        spotissafe = 0;
                    };
                };
                if (spotissafe == 1) {
                    freespot = spot;
                    chosenspot = spot;
                };
            };
            if (chosenspot > 0) {
                allballs[theball].GetComponent<Rigidbody>().transform.position = allballs[chosenspot].GetComponent<ballslowdown>().originalpos;
            };
        };
        // The last fallback starts from the ball's own spot and moves 0.2 in x per check.
        // Direction flips once x is within 0.2 of either end of ±maxxdisttodrop: with
        // maxxdisttodrop 10, x past 9.8 makes the step -0.2.
        if (chosenspot == 0) {
            allballs[theball].GetComponent<Rigidbody>().transform.position = allballs[theball].GetComponent<ballslowdown>().originalpos;
            var placed = 0;
            var step = wiggleroom;
            while (placed == 0) {
                var spotissafe = 1;
                for (var o = 0; o < totalnumberofballs; o++) {
                    var thedist = Vector3.Distance(allballs[theball].position, allballs[o].position);
                    if ((thedist < safedisttodrop) && (o != theball)) {
                        spotissafe = 0;
                    };
                };
                if (spotissafe == 1) {
                    placed = 1;
                } else {
                    if ((allballs[theball].GetComponent<Rigidbody>().transform.position.x>maxxdisttodrop-0.2f) || (allballs[theball].GetComponent<Rigidbody>().transform.position.x < (-maxxdisttodrop+0.2f))) 
                    {
                        step = -step;
                    };
                    allballs[theball].GetComponent<Rigidbody>().transform.position = new Vector3(allballs[theball].GetComponent<Rigidbody>().transform.position.x + step, allballs[theball].GetComponent<Rigidbody>().transform.position.y,allballs[theball].GetComponent<Rigidbody>().transform.position.z);
                };
            };
        };
        // Re-enables physics and clears the potted state, the same hand-back cpuplacecueball uses.
        allballs[theball].GetComponent<Rigidbody>().isKinematic = false;
        allballs[theball].GetComponent<Rigidbody>().freezeRotation = false;
        allballs[theball].GetComponent<Rigidbody>().detectCollisions = true;
        ballspotted[theball] = 0;
        allballs[theball].GetComponent<ballslowdown>().isinplay = 1;
    }

    public virtual void checkballfocusinplay (Int32 potted) {
        if (gameiswon == 0) {
            if (iscpushot == 0) {

            };
        };
    }

    public virtual void loopfireworks () {
        // Gives all six systems two 100-particle time bursts, staggered so the six starts spread
        // evenly.
        for (var fwo = 0; fwo < 6; fwo++) {
            var emission = newfireworks[fwo].emission;
            emission.enabled = true;
            emission.type = ParticleSystemEmissionType.Time;
            // 0.41666666 is 2.5 / 6, so system fwo fires at fwo × 0.4167 s and 2.5 s after that.
            // For example, fwo 5 fires at 2.083 s and 4.583 s.
            emission.SetBursts(new ParticleSystem.Burst[]{ new ParticleSystem.Burst(0+fwo*0.41666666f,100), new ParticleSystem.Burst(2.5f+fwo*0.41666666f,100) } );
        };
    }

    public virtual void stopallfireworks () {
        for (var fwo = 0; fwo < 6; fwo++) {
            var emission = newfireworks[fwo].emission;
            emission.enabled = true;
            emission.type = ParticleSystemEmissionType.Time;
            // Same timing as loopfireworks but with zero particles per burst, which silences the
            // bursts without removing them.
            emission.SetBursts(new ParticleSystem.Burst[]{ new ParticleSystem.Burst(0+fwo*0.41666666f,0), new ParticleSystem.Burst(2.5f+fwo*0.41666666f,0) } );
        };
    }

    public virtual void stopfireworks () {
        if (canrerack == 1) {
            canrerack = 0;
            // pfireworks schedules this method, so any pocket firework also hides the rerack
            // button when canrerack is set.
            rerackbutton.gameObject.active = false;
        };
        for (var fwo = 0; fwo < 6; fwo++) {
            if (fireworksareon[fwo] > 0) {
                // The rate curve is a struct copy, so it has to be assigned back through the
                // emission module before it takes effect.
                var rate = newfireworks[fwo].emission.rate;
                rate.constantMin = 0.0f;
                rate.constantMax = 0.0f;
                var emission = newfireworks[fwo].emission;
                emission.rate = rate;
                fireworksareon[fwo] = 0;
            };
        };
    }

    /// <summary>
    /// Turns system pkt's continuous emission up to 2000 per second and flags it as on, so
    /// stopfireworks will zero it.
    /// </summary>
    public virtual void pfireworks (Int32 pkt) {
        var rate = newfireworks[pkt].emission.rate;
        rate.constantMin = 2000.0f;
        rate.constantMax = 2000.0f;
        var emission = newfireworks[pkt].emission;
        emission.rate = rate;
        fireworksareon[pkt] = 1;
        // stopfireworks resets every flagged system, so overlapping calls are all cut off by
        // whichever scheduled stop runs first.
        Invoke("stopfireworks", 0.1f);
    }

    public virtual void checkballfocus (Int32 potted) {
        if (gametype == 0) {
            // Gametypes 0 and 1 take the colour at the ball's own index, so cambackcolours needs
            // an entry for every ball index.
            centreholder[usingvr].GetComponent<Image>().color = cambackcolours[potted];
        };
        if (gametype == 1) {
            centreholder[usingvr].GetComponent<Image>().color = cambackcolours[potted];
        };
        if (gametype == 2) {
            // Gametype 2 uses one colour for balls below 8, another for balls above 8 and
            // cambackcolours[8] for ball 8.
            if (potted < 8) {
                centreholder[usingvr].GetComponent<Image>().color = cambackcolours[3];
            };
            if (potted > 8) {
                centreholder[usingvr].GetComponent<Image>().color = cambackcolours[1];
            };
            if (potted == 8) {
                centreholder[usingvr].GetComponent<Image>().color = cambackcolours[8];
            };
        };
        if (gametype == 3) {
            if (potted < 16) {
                centreholder[usingvr].GetComponent<Image>().color = cambackcolours[3];
            };
            if (potted > 15) {
                // Balls 16 and up are offset by two, e.g. ball 17 uses cambackcolours[19].
                centreholder[usingvr].GetComponent<Image>().color = cambackcolours[potted + 2];
            };
        };
        if (gameiswon == 0) {
            // Nearest-firework search. The start value of 5000.4 means a system farther than that
            // is never chosen; if all six are, theone stays 0.
            var checkdist = 5000.4f;
            theone = 0;
            for (var i = 0; i < 6; i++) {
                if (Vector3.Distance(allballs[potted].transform.position, newfireworks[i].transform.position) < checkdist) {
                    checkdist = Vector3.Distance(allballs[potted].transform.position, newfireworks[i].transform.position);
                    theone = i;
                };
            };
            pfireworks(theone);
            // Focus only moves when the potted ball was the one in focus.
            if (nowinfocus == potted) {
                if (gametype == 0) {
                    var nextball = 0;
                    var next = 1;
                    // Scans upward from 1 for the first ball whose ballspotted is 0, the value
                    // respotting sets, and whose legalballstopot entry is non-zero. The bounds
                    // stop one short of each array's last element.
                    while ((nextball == 0) && (next < ballspotted.Length-1) && (next < legalballstopot.Length-1)) {
                        if ((ballspotted[next] == 0) && (legalballstopot[next] != 0))  {
                            nextball = next;
                        } else {
                            next++;
                        };
                    };
                    // If the scan finds nothing, nextball stays 0 and focus moves to the cue ball
                    // index.
                    if (nextball < totalnumberofballs) {
                        if (iscpushot == 0) {

                        };
                        nowinfocus = nextball;
                    };
                } else {
                    if ((potted > 0) && (iscpushot == 0)) {
                    };
                };
            } else {
                if ((potted != 0) && (iscpushot == 0)) {
                };
            };
            // Marks a scratch whenever the cue ball is potted, but only while gameiswon is 0.
            if (potted == 0) {
                cueballscratched = 1;
            };
        };
    }
}
