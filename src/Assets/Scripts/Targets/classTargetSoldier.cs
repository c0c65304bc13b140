/*
 * Runs a pop-up target that slides along the x axis in one of two modes chosen in Start, unless
 * isStatic leaves it still. In vertical mode, fncAppear raises it after a random wait, targetTimer
 * lowers it once it is shot or timeOn elapses, and fncHeal restores the child plates before
 * raising it again. In horizontal mode, fncRandom sends it on occasional passes from its start to
 * finalPosX and back. targetOn is shared state that tells these coroutines whether the target is
 * currently out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class classTargetSoldier : MonoBehaviour {
  public bool isHorizontal = false;
  public bool isRight = false;
  public bool isDouble = false;
  public bool isStatic = false;

  private bool targetOn = false;

  private float offPosX;
  private float onPosX;

  private bool isShot = false;

  public float timeWaitUpper = 0f;
  public float timeWaitLower = 0f;

  public float timeOn = 0f;
  private float timerTime = 0f;

  public float speed;
  private float initPosX;
  private float finalPosX;
  public float pathLength;
  public float pathHeight;

  /// <summary>
  /// The resting x is both the vertical-mode hidden position and the horizontal-mode start, so the
  /// object must be placed where it should hide before play.
  /// </summary>
  public virtual void Start() {
    initPosX = transform.position.x;
    finalPosX = initPosX + pathLength;

    offPosX = transform.position.x;
    onPosX = offPosX + pathHeight;

    if(!isStatic)
      if(!isHorizontal) {
	handleTarget();
	StartCoroutine(targetTimer());
      }
      else {
	StartCoroutine(fncRandom());
      }
  }

  public virtual void handleTarget() {
    StartCoroutine(fncAppear());
  }

  public virtual IEnumerator targetTimer() {
    while(true) {
      if(targetOn) {
	// timerTime grows by the polling interval, so with timeOn 1.5 the target stays up for about
	// five 0.3-second polls unless it is shot first.
	timerTime += 0.3f;
	if(isShot || timerTime >= timeOn) {
	  timerTime = 0f;
	  targetOn = false;
	  StartCoroutine(fncDisappear());
	}
      }
      yield return new WaitForSeconds(0.3f);
    }
  }


  public virtual IEnumerator fncAppear() {
    yield return new WaitForSeconds(Random.Range(timeWaitLower, timeWaitUpper));
    targetOn = true;
    isShot = false;
    // Steps 0.15 units on each unpaused frame, so the last step can pass onPosX by up to 0.15.
    while (transform.position.x < onPosX) {
      if(!classGun.isPaused && !classGun.isStoped) {
	transform.position = new Vector3(transform.position.x + 0.15f , transform.position.y, transform.position.z);
      }
      yield return null;
    }
  }

  public virtual IEnumerator fncDisappear() {
    yield return new WaitForSeconds(0.3f);
    while (transform.position.x > offPosX) {
      if(!classGun.isPaused && !classGun.isStoped) {
	transform.position = new Vector3(transform.position.x - 0.15f , transform.position.y, transform.position.z);
      }
      yield return null;
    }
    targetOn = false;
    StartCoroutine(fncHeal());
  }

  public virtual IEnumerator fncMoveRight() {
    while(transform.position.x < finalPosX) {
      if(!classGun.isPaused && !classGun.isStoped) {
	transform.position = new Vector3(transform.position.x + speed, transform.position.y, transform.position.z);
      }
      yield return null;
    }
    // Setting targetOn here stops fncRandom from starting another pass during the three-second
    // pause.
    targetOn = true;
    StartCoroutine(fncHeal());
    yield return new WaitForSeconds(3);
    StartCoroutine(fncMoveLeft());
  }

  public virtual IEnumerator fncMoveLeft() {
    while(transform.position.x > initPosX) {
      transform.position = new Vector3(transform.position.x - speed, transform.position.y, transform.position.z);
      yield return null;
    }
    targetOn = false;
    StartCoroutine(fncHeal());
  }

  public virtual IEnumerator fncRandom() {
    while(true) {
      // A draw from -4 to 2 is positive one third of the time, so each two-second check starts a
      // pass with that chance while no target is out.
      float appear = Random.Range(-4f, 2f);
      if(appear > 0 && !targetOn) {
	StartCoroutine(fncMoveRight());
      }
      yield return new WaitForSeconds(2);
    }
  }

  public virtual void targetShot() {
    isShot = true;
  }


  /// <summary>
  /// Only vertical mode re-arms after one second, which closes its appear and disappear loop.
  /// </summary>
  public virtual IEnumerator fncHeal() {
    ((classTargetMetalCenter)transform.FindChild("Target_Metal_White").GetComponent( typeof(classTargetMetalCenter) )).Heal2();
    if(isDouble) {
      ((classTargetMetalCenter)transform.FindChild("Target_Metal_White2").GetComponent( typeof(classTargetMetalCenter) )).Heal();
    }
    if(!isHorizontal) {
      yield return new WaitForSeconds(1);
      handleTarget();
    }
  }
}
