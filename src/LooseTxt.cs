/*
 * Rewrites its Text every frame as "Score: " plus the static Ball.score.
 */
using UnityEngine;
using UnityEngine.UI;

public class LooseTxt : MonoBehaviour {

	public Text someText;

	void Awake()
	{
		someText = GetComponent<Text>();
	}


	void Update()
	{
		someText.text = "Score: " + Ball.score;
	}
}
