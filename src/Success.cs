using UnityEngine;

public class Success : MonoBehaviour {

	public string AchievementID;

	int BestScore;

	public GameObject quitTxt;
	bool alertBool;
	bool quitBool;

	void Awake()
	{
		alertBool = false;

	}
	
	void Update ()
	{
		// To cancel the quit if you put your fingers on screen
		if (Input.touchCount > 1) {
			quitBool = false;
		}

		// Quit Application
		if (Input.GetKeyDown (KeyCode.Escape) && quitBool == true) {
			Application.Quit();
		}

		// Alert, "Press againt to quit" 
		if (Input.anyKey) {
			if (Input.GetKey (KeyCode.Escape)) {
				quitBool = true;
				quitTxt.SetActive (true);
				if (alertBool) {
					alertBool = false;
				}
			} else {
				// Any other key cancels the pending quit.
				quitBool = false;
				quitTxt.SetActive (false);
				if (alertBool) {
					alertBool = false;
				}
			}
		}
	}
}
