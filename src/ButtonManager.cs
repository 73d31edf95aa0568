/*
 * Drives the menu UI. It mirrors the saved "sound" preference (1 means muted) in the speaker icons
 * and the global listener volume, and swaps the menu, shop and in-game panels. It also raises the
 * static Begin flag that Movement polls before moving. Awake clears Begin on each scene load, so a
 * reload returns to the menu state.
 */
using UnityEngine;





public class ButtonManager : MonoBehaviour {

	public static bool Begin;

	public AudioListener audioListener;
	public static bool lightText = true;
	private int soundInt;

	public GameObject cameraObj;
	public static bool shopActive = false;
	public GameObject light;
	public GameObject menuG;
	public GameObject levelSelectG;
	public GameObject sound;
	public GameObject noSound;
	public GameObject shopG;
	public GameObject soundG;
	public GameObject scoreTxt;
	public GameObject ballNb;


	void Awake () {
		soundInt = PlayerPrefs.GetInt ("sound");
		Begin = false;

	}

	void Start(){
		
		// An unset key reads as 0, so a fresh install starts with sound on.
		if (PlayerPrefs.GetInt ("sound") == 1) { 
			sound.SetActive (false);
			noSound.SetActive (true);
			AudioListener.volume = 0f;
		} else {
			sound.SetActive (true);
			noSound.SetActive (false);
			AudioListener.volume = 1f;
		}
	}



	public void ReloadLevel(){
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Sound(){
		// Toggles the setting: a stored 0 (sound on) mutes and saves 1, and any other value
		// unmutes and saves 0.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound.SetActive (false);
			noSound.SetActive (true);
			AudioListener.volume = 0f;
			soundInt = 1; 

		} else {
			sound.SetActive (true);
			noSound.SetActive (false);
			AudioListener.volume = 1f;
			soundInt = 0;
	
		}
		PlayerPrefs.SetInt ("sound", soundInt );

	}



	public void Shop(){
		shopG.SetActive (true);
		sound.SetActive (false);
		noSound.SetActive (false);
		menuG.SetActive (false);
		soundG.SetActive (false);
		shopActive = true;
		// The scene light stays off while the shop is open and is switched back on in BackShop.
		light.GetComponent<Light> ().enabled = false;

	}

	public void BackShop(){
		// The icons are rebuilt from the preference because Shop hid both of them.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			sound.SetActive (false);
			noSound.SetActive (true);
		} else {
			sound.SetActive (true);
			noSound.SetActive (false);
		}
		shopG.SetActive (false);
		soundG.SetActive (true);
		menuG.SetActive (true);
		FlashingText.Instance.Flash ();
		shopActive = false;
		light.GetComponent<Light> ().enabled = true;
	}



	public void GameStart() {
		Begin = true;
		menuG.SetActive (false);

		scoreTxt.SetActive (true);
		soundG.SetActive (false);
		ballNb.SetActive (true);
	}

	public void Rate() {
		Application.OpenURL ("market://details?id=com.GalvaZa.Iphone6Killer");
	} 

}
