/*
 * After Begin is set, moves the object forward by speed units per physics step, and speed grows by
 * acceleration each second.
 */
using UnityEngine;



public class Movement : MonoBehaviour {


    public float speed;
    public float acceleration;
	private float realSpeed;
    void FixedUpdate()
    {
		if (ButtonManager.Begin) {
			speed = speed + Time.deltaTime*acceleration;
			transform.Translate (0, 0, speed);
		}
    }


}
