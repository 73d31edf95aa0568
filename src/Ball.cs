/*
 * Spends a pool of 50 throws on taps, launching a ball from this object toward each tapped point
 * and showing the count left. When none remain, Update marks BreakGlass dead, shows the lose
 * screen and may store a best score.
 */
using UnityEngine;
using Lean;
using UnityEngine.UI;

public class Ball : MonoBehaviour {

	public GameObject prefab;

	public float power;

	public Text text;

	bool firstTap;

	public static int ballNb;

	public static int score;

	public GameObject looseG;

	public GameObject scoreTxt;

	public GameObject ballNbG;




	protected virtual void OnEnable()
	{
		LeanTouch.OnFingerTap += OnFingerTap;
	}
	protected virtual void OnDisable()
	{
		LeanTouch.OnFingerTap -= OnFingerTap;
	}

	void Awake()
	{
		ballNb = 50;
		score = 0;
		BreakGlass.isDead = false;
		text.text = ballNb + "";
	}

	void Update()
	{
		if (ballNb == 0) 
		{
			BreakGlass.isDead = true;

			looseG.SetActive (true);

			scoreTxt.SetActive (false);

			ballNbG.SetActive (false);


			// Level 0 keeps the normal record; any other value keeps the nightmare one.
			if (PlayerPrefs.GetInt("level") == 0)
			{
				if(score > PlayerPrefs.GetInt("bestScoreNormal"))
				{
					PlayerPrefs.SetInt("bestScoreNormal", score);
				}
			}
			else
			{
				if(score > PlayerPrefs.GetInt("bestScoreNightmare"))
				{
					PlayerPrefs.SetInt("bestScoreNightmare", score);
				}
			}
		}
	}
	public void OnFingerTap(LeanFinger finger)
	{
		if (ButtonManager.Begin) 
		{
			// The first tap after Begin only sets firstTap and throws nothing.
			if (ballNb > 0 && firstTap) {
	
				ballNb--;
	
				// The ball aims at the world point 50 units from the camera under the finger.
				Vector3 target = finger.GetWorldPosition (50);
	
				GameObject ball = Instantiate (prefab, transform.position, Quaternion.identity) as GameObject;
	
				ball.transform.LookAt (target);
	
				Debug.Log (target);
	
				ball.GetComponent<Rigidbody> ().AddForce (ball.transform.forward * power);
	
	
				text.text = ballNb + "";
			}
			if (!firstTap) {
				firstTap = true;
			}
		}
	}


}
