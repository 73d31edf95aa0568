/*
 * A ball entering this trigger hands the linked object ok over to physics by making its rigidbody
 * non-kinematic.
 */
using UnityEngine;

public class glassDead : MonoBehaviour {
	public GameObject ok;
	void OnTriggerEnter(Collider other) {
		if (other.tag == "ball") {
			ok.GetComponent<Rigidbody> ().isKinematic = false;
		}
	}
}
