/*
 * Goes on the ball: hitting a BreakGlass object restores a scaled pre-impact velocity and breaks
 * the glass if the hit was fast or hard enough.
 */
using UnityEngine;

public class GlassBreaker : MonoBehaviour {
	private Vector3 vel;
	private BreakGlass g;
	void FixedUpdate(){
		// Cached every physics step because, on contact, the rigidbody's velocity already reflects
		// the bounce.
		vel = GetComponent<Rigidbody> ().velocity;
	}
	void OnCollisionEnter (Collision col){
		if (col.gameObject.GetComponent<BreakGlass> () != null) {
			g = col.gameObject.GetComponent<BreakGlass>();
			GetComponent<Rigidbody> ().velocity = vel * g.SlowdownCoefficient; // so that the ball doesn't bounce and stop;
			if (g.BreakByVelocity)	{
				if (col.relativeVelocity.magnitude >= g.BreakVelocity) {
					col.gameObject.GetComponent<BreakGlass> ().BreakIt ();
					return;
				}
			}
			if (g.BreakByImpulse) {
				// Impulse here is impact speed times this ball's mass.
				if (col.relativeVelocity.magnitude * GetComponent<Rigidbody> ().mass >= g.BreakImpulse) {	
					col.gameObject.GetComponent<BreakGlass> ().BreakIt ();
					return;
				}
			}	
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "deadWall") {
			Destroy (gameObject); 
		}
	}
}
