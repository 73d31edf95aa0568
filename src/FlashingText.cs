using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Makes the menu's "tap to play" text blink. Hiding the menu ends the blinking, so BackShop calls
/// Flash again.
/// </summary>
public class FlashingText : MonoBehaviour {

	public static FlashingText Instance;

	private Text text;

	void Awake () {
		Instance = this;
		text = GetComponent<Text> ();
	}

	void Start () {
		Flash ();
	}

	public void Flash () {
		StartCoroutine (Blink ());
	}

	IEnumerator Blink () {
		while (true) {
			yield return new WaitForSeconds (0.5f);
			text.enabled = !text.enabled;
		}
	}
}
