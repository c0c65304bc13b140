/*
 * Moves a target through repeated pop-up cycles using coroutines. Start records the rest and
 * raised positions from the starting transform. Non-horizontal targets then run handleTarget,
 * which picks a vertical, rightward or leftward appear routine, while targetTimer hides the target
 * after timeOn seconds or once targetShot sets isShot. Each hide routine ends in fncHeal, which
 * resets the child marker objects and, for non-horizontal targets, starts the next appearance one
 * second later. Horizontal targets instead run fncRandom, which sends them along pathLength and
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class classTarget : MonoBehaviour
{
    public bool isHorizontal;
    public bool isHorizontal2;
    public bool isRight;
    public bool isDouble;
    public bool isStatic;
    public bool isSingle;
    private bool targetOn;
    private float offPosY;
    private float onPosY;
    private float offPosX;
    private float onPosX;
    private bool isShot;
    public float timeWaitUpper;
    public float timeWaitLower;
    public float timeOn;
    private float timerTime;
    public float speed;
    private float initPosX;
    private float finalPosX;
    public float pathLength;
    public float pathHeight;

    public virtual void Start()
    {
        initPosX = transform.position.x;
        finalPosX = initPosX + pathLength;
        offPosY = transform.position.y;
        onPosY = offPosY + pathHeight;
        offPosX = transform.position.x;
        // pathHeight also sets the sideways travel for isHorizontal2 targets, and isRight picks
        // the direction; for example, x=5 and pathHeight=2 give onPosX 7 or 3.
        if (isRight) {
        onPosX = offPosX + pathHeight;
        } else {
        onPosX = offPosX - pathHeight;
        }
        // Static targets start no coroutine at all. Non-horizontal targets start both the appear
        // cycle and the hide timer, and horizontal ones only start the random mover.
        if (!isStatic) if (!isHorizontal) {
        	handleTarget();
        	StartCoroutine(targetTimer());
        } else StartCoroutine(fncRandom());
    }

    public virtual void handleTarget()
    {
        if (!isHorizontal2) {
        StartCoroutine(fncAppear());
        } else if (isRight) {
        StartCoroutine(fncAppear2());
        } else {
        StartCoroutine(fncAppear3());
        }
        
    }

    public virtual IEnumerator targetTimer()
    {
        while (true) {
        	if (targetOn) {
        		// Time is counted in 0.3-second steps that match the yield below, so timeOn=1
        		// hides the target on the fourth tick, at about 1.2 s.
        		timerTime += 0.3f;
        		if (isShot || timerTime >= timeOn) {
        			timerTime = 0;
        			// Clearing targetOn here stops later ticks from starting a second hide while
        			// the slide-out runs.
        			targetOn = false;
        			if (!isHorizontal2) {
        				StartCoroutine(fncDisappear());
        			} else if (isRight) {
        				StartCoroutine(fncDisappear2());
        			} else {
        				StartCoroutine(fncDisappear3());
        			}
        		}
        	}
        	yield return new WaitForSeconds(0.3f);
        }
        
    }

    public virtual IEnumerator fncAppear3()
    {
        // The target waits a random delay between timeWaitLower and timeWaitUpper before it moves.
        yield return new WaitForSeconds(UnityEngine.Random.Range(timeWaitLower, timeWaitUpper));
        targetOn = true;
        isShot = false;
        // The target moves 0.15 units per frame, so it can stop up to 0.15 past onPosX, and its
        // speed depends on frame rate.
        while (transform.position.x > onPosX) {
        	// While either gun flag is set, the loop still yields each frame, so the target holds
        	// still instead of leaving the loop.
        	if (!classGun.isPaused && !classGun.isStoped) {
        		transform.position = new Vector3((transform.position.x - 0.15f), transform.position.y, transform.position.z);
        	}
        	yield return null;
        }
        
    }

    public virtual IEnumerator fncDisappear3()
    {
        // A short pause before sliding back lets the hit show.
        yield return new WaitForSeconds(0.3f);
        while (transform.position.x < offPosX) {
        	if (!classGun.isPaused && !classGun.isStoped) {
        		transform.position = new Vector3((transform.position.x + 0.15f), transform.position.y, transform.position.z);
        	}
        	yield return null;
        }
        
        targetOn = false;
        StartCoroutine(fncHeal());
    }

    public virtual IEnumerator fncAppear2()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(timeWaitLower, timeWaitUpper));
        targetOn = true;
        isShot = false;
        while (transform.position.x < onPosX) {
        	if (!classGun.isPaused && !classGun.isStoped) {
        		transform.position = new Vector3((transform.position.x + 0.15f), transform.position.y, transform.position.z);
        	}
        	yield return null;
        }
        
    }

    public virtual IEnumerator fncDisappear2()
    {
        yield return new WaitForSeconds(0.3f);
        while (transform.position.x > offPosX) {
        	if (!classGun.isPaused && !classGun.isStoped) {
        		transform.position = new Vector3((transform.position.x - 0.15f), transform.position.y, transform.position.z);
        	}
        	yield return null;
        }
        
        targetOn = false;
        StartCoroutine(fncHeal());
    }

    public virtual IEnumerator fncAppear()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(timeWaitLower, timeWaitUpper));
        targetOn = true;
        isShot = false;
        while (transform.position.y < onPosY) {
        	if (!classGun.isPaused && !classGun.isStoped) {
        		transform.position = new Vector3(transform.position.x, (transform.position.y + 0.15f), transform.position.z);
        	}
        	yield return null;
        }
        
    }

    public virtual IEnumerator fncDisappear()
    {
        yield return new WaitForSeconds(0.3f);
        while (transform.position.y > offPosY) {
        	if (!classGun.isPaused && !classGun.isStoped) {
        		transform.position = new Vector3(transform.position.x, (transform.position.y - 0.15f), transform.position.z);
        	}
        	yield return null;
        }
        
        targetOn = false;
        StartCoroutine(fncHeal());
    }

    public virtual IEnumerator fncMoveRight()
    {
        while (transform.position.x < finalPosX) {
        	if (!classGun.isPaused && !classGun.isStoped) {
        		transform.position = new Vector3((transform.position.x + speed), transform.position.y, transform.position.z);
        	}
        	yield return null;
        }
        
        // targetOn stays true through the 3-second hold and the return trip, so fncRandom cannot
        // start another run until fncMoveLeft clears it.
        targetOn = true;
        StartCoroutine(fncHeal());
        yield return new WaitForSeconds(3);
        StartCoroutine(fncMoveLeft());
    }

    public virtual IEnumerator fncMoveLeft()
    {
        // This return leg moves every frame without checking the classGun flags.
        while (transform.position.x > initPosX) {
        	transform.position = new Vector3((transform.position.x - speed), transform.position.y, transform.position.z);
        	yield return null;
        }
        
        targetOn = false;
        StartCoroutine(fncHeal());
    }

    public virtual IEnumerator fncRandom()
    {
        while (true) {
        	// The value is positive one third of the time, so an idle target starts a run on
        	// average about every 6 seconds.
        	float appear = UnityEngine.Random.Range(-4f, 2f);
        	if (appear > 0 && !targetOn) StartCoroutine(fncMoveRight());
        	yield return new WaitForSeconds(2);
        }
        
    }

    /// <summary>
    /// This only sets a flag; targetTimer sees it on its next 0.3-second tick and starts the hide.
    /// </summary>
    public virtual void targetShot()
    {
        isShot = true;
    }

    public virtual IEnumerator fncHeal()
    {
        // Single targets reset their one marker with Heal. Other targets use Heal2, plus Heal on a
        // second marker when isDouble is set.
        if (isSingle) ((classTargetMetalCenter) transform.FindChild("Target_Metal_White").GetComponent(typeof(classTargetMetalCenter))).Heal();
        if (!isSingle) {
            ((classTargetMetalCenter) transform.FindChild("Target_Metal_White").GetComponent(typeof(classTargetMetalCenter))).Heal2();
            if (isDouble) ((classTargetMetalCenter) transform.FindChild("Target_Metal_White2").GetComponent(typeof(classTargetMetalCenter))).Heal();
        }
        // Horizontal targets are restarted by fncRandom, so they skip the re-appear step here.
        if (!isHorizontal) {
            yield return new WaitForSeconds(1);
            handleTarget();
        }
    }
}
