/*
 * Bobs the object vertically: each frame it adds a velocity of sin(time × frequency) × amplitude ×
 * weigth, scaled by deltaTime and speed, so the position oscillates smoothly.
 */
using UnityEngine;
public class Float:MonoBehaviour {
	public float speed;
	public float weigth;
	public float frequency;
	public float amplitude;

	private float timeLeft;
	private Transform thisTransform;

	void Start(){
		thisTransform = transform;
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
		thisTransform.position += WaveY(weigth, frequency, amplitude)*Time.deltaTime * speed;
	}  

public Vector3 WaveY(float weight,float frequency, float amplitude){
	float _y = Mathf.Sin(Time.time *frequency)* amplitude;
	Vector3 v = new Vector3(0,_y,0);
	return v * weight;

}
}
