/*
 * Writes the static Ball.ballNb as plain text into this object's Text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ballTxt : MonoBehaviour {
	
	public Text someText;
	
	void Awake()
	{
		// Setting text
		someText = GetComponent<Text>();
	}
	
	void Update()
	{
		someText.text = Ball.ballNb + "";
	}
}
