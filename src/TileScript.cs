/*
 * Bobs the object like Float but with amplitude fixed at 1. It reloads the scene when anything
 * enters its trigger and destroys itself 20 seconds after starting.
 */
using UnityEngine;
using System.Collections;

public class TileScript : MonoBehaviour {

	public float speed;
	public float weigth;
	public float frequency;
	private float amplitude;
	private float timeLeft;
	private Color targetColor;
	private Transform thisTransform;

	void Start(){
		amplitude = 1;
		thisTransform = transform;
		// Runs alongside Update; the object is removed after 20 s wherever it is.
		StartCoroutine(Die(20));
	}

	void Update () {

		if (timeLeft <= Time.deltaTime)
		{
			timeLeft = 1.0F;
		}
		else 
		{
			timeLeft -= Time.deltaTime;    
		}
		thisTransform.position += WaveY (weigth, frequency, amplitude) * Time.deltaTime * speed;
	}

	public Vector3 WaveY(float weight,float frequency, float amplitude){
		float _y = Mathf.Sin(Time.time *frequency)* amplitude;
		Vector3 v = new Vector3(0,_y,0);
		return v * weight;

	} 

	void OnTriggerEnter(Collider other){
		// Any collider, not just the player, restarts the level.
		Application.LoadLevel (Application.loadedLevel);
	}

	IEnumerator Die(float waitTime) {
		yield return new WaitForSeconds(waitTime);

		Destroy(gameObject);

	}
}
