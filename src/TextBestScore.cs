/*
 * Shows the best score saved under bestScoreNormal in this object's Text, reading it again every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBestScore : MonoBehaviour {

	public Text someText;
	public static int bestScore;
	
	void Awake()
	{
		// Setting text
		someText = GetComponent<Text>();
	}

	void Update()
	{
		bestScore = PlayerPrefs.GetInt ("bestScoreNormal");
		someText.text = "Best Score: " + bestScore;
	}
}
