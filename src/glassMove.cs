/*
 * Shuttles the object along local x by speed per frame; coroutines flip the direction flag wait
 * seconds after they start.
 */
using UnityEngine;
using System.Collections;

public class glassMove : MonoBehaviour {

	public float speed;
	public float wait;
	private bool ok = true;

	void Update(){
		if (ok) {
			transform.Translate (speed, 0, 0);
			// A new one starts every frame of this phase.
			StartCoroutine (Wait(wait));
		} else {
			transform.Translate (-speed, 0, 0);
			StartCoroutine (Wait2(wait));
		}
	}

	IEnumerator Wait(float waitTime) {
		yield return new WaitForSeconds(waitTime);

		ok = false;
	}

	IEnumerator Wait2 (float waitTime) {
		yield return new WaitForSeconds (waitTime);

		ok = true;
	}


}
