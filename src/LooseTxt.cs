using UnityEngine;
using UnityEngine.UI;

public class LooseTxt : MonoBehaviour {

	public Text someText1;

	void Awake()
	{
		someText1 = GetComponent<Text>();
	}


	void Update()
	{
		// Rebuilt every frame so the label follows Ball.score without any event wiring.
		someText1.text = "Score: " + Ball.score;
	}
}
