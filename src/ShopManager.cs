/*
 * Runs a skin shop for the player object: eight materials each cost 200 money, and once bought a
 * skin can be picked again for free. Awake loads money, the ownership flags and the chosen
 * material index from PlayerPrefs, and Start puts that material on the player's Renderer. While
 * ButtonManager.shopActive is true, Update hides the A button and shows the B button of each owned
 * skin. The public Buy methods and DefaultColor change the material and write the new state back
 * to PlayerPrefs right away, so the saved keys and the fields stay in step.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
	/// <summary>
	/// Static, so other classes can read or change it without a reference; Awake reloads it from
	/// the money key, and this class saves it only after a purchase succeeds.
	/// </summary>
	public static int money; // Amount of money the player can spend in the shop
	public GameObject player;

	/// <summary>
	/// Ownership flags for skins 1 to 8, kept as ints because PlayerPrefs has no bool type: 0 means
	/// not bought and 1 means bought. A missing key reads as 0, so a fresh save owns nothing.
	/// </summary>
	int buy1Bool;
	int buy2Bool;
	int buy3Bool;
	int buy4Bool;
	int buy5Bool;
	int buy6Bool;
	int buy7Bool;
	int buy8Bool;
	/// <summary>
	/// Index from 0 to 8 of the material now on the player, matching material0 to material8; it is
	/// saved under actualMaterial after every change.
	/// </summary>
	int actualMaterial;

	/// <summary>
	/// material0 is the free default, applied by DefaultColor and by Start for any saved index
	/// outside 1 to 8.
	/// </summary>
	public Material material0;
	public Material material1;
	public Material material2;
	public Material material3;
	public Material material4;
	public Material material5;
	public Material material6;
	public Material material7;
	public Material material8;

	/// <summary>
	/// A buttons stand for skins not yet bought and B buttons for owned ones; a purchase or Update
	/// switches the A off and the B on for the same index.
	/// </summary>
	public GameObject Btn1A;
	public GameObject Btn2A;
	public GameObject Btn3A;
	public GameObject Btn4A;
	public GameObject Btn5A;
	public GameObject Btn6A;
	public GameObject Btn7A;
	public GameObject Btn8A;

	public GameObject Btn1B;
	public GameObject Btn2B;
	public GameObject Btn3B;
	public GameObject Btn4B;
	public GameObject Btn5B;
	public GameObject Btn6B;
	public GameObject Btn7B;
	public GameObject Btn8B;
	
	/// <summary>
	/// Runs before Start and before any Update or button call, so every later read sees the saved
	/// values.
	/// </summary>
	void Awake()
	{
		// Loads latest save of different variables
		money = PlayerPrefs.GetInt("money");
		buy1Bool = PlayerPrefs.GetInt ("buy1Int");
		buy2Bool = PlayerPrefs.GetInt ("buy2Int");
		buy3Bool = PlayerPrefs.GetInt ("buy3Int");
		buy4Bool = PlayerPrefs.GetInt ("buy4Int");
		buy5Bool = PlayerPrefs.GetInt ("buy5Int");
		buy6Bool = PlayerPrefs.GetInt ("buy6Int");
		buy7Bool = PlayerPrefs.GetInt ("buy7Int");
		buy8Bool = PlayerPrefs.GetInt ("buy8Int");
		actualMaterial = PlayerPrefs.GetInt ("actualMaterial");
	}
	
	void Start()
	{
		// Reads the saved key, which holds the same value Awake put in actualMaterial. For
		// example, a saved 3 gives material3, while 0, a missing key or any number above 8 falls
		// through to material0.
		if (PlayerPrefs.GetInt ("actualMaterial") == 1) {
			player.GetComponent<Renderer>().material = material1;
		} else if (PlayerPrefs.GetInt ("actualMaterial") == 2) {
			player.GetComponent<Renderer>().material = material2;
		} else if (PlayerPrefs.GetInt ("actualMaterial") == 3) {
			player.GetComponent<Renderer>().material = material3;
		} else if (PlayerPrefs.GetInt ("actualMaterial") == 4) {
			player.GetComponent<Renderer>().material = material4;
		} else if (PlayerPrefs.GetInt ("actualMaterial") == 5) {
			player.GetComponent<Renderer>().material = material5;
		} else if (PlayerPrefs.GetInt ("actualMaterial") == 6) {
			player.GetComponent<Renderer>().material = material6;
		} else if (PlayerPrefs.GetInt ("actualMaterial") == 7) {
			player.GetComponent<Renderer>().material = material7;
		} else if (PlayerPrefs.GetInt ("actualMaterial") == 8) {
			player.GetComponent<Renderer>().material = material8;
		} else {
			player.GetComponent<Renderer>().material = material0;
		}
	}

	// Update visual color of each button if you bought or not the color
	void Update()
	{
		// Only switches buttons from A to B, never back, so once a skin is bought its B button
		// stays shown.
		if (ButtonManager.shopActive) {
			if (buy1Bool == 1) {
				Btn1A.SetActive (false);
				Btn1B.SetActive (true);
			}
			if (buy2Bool == 1) {
				Btn2A.SetActive (false);
				Btn2B.SetActive (true);
			}
			if (buy3Bool == 1) {
				Btn3A.SetActive (false);
				Btn3B.SetActive (true);
			}
			if (buy4Bool == 1) {
				Btn4A.SetActive (false);
				Btn4B.SetActive (true);
			}
			if (buy5Bool == 1) {
				Btn5A.SetActive (false);
				Btn5B.SetActive (true);
			}
			if (buy6Bool == 1) {
				Btn6A.SetActive (false);
				Btn6B.SetActive (true);
			}
			if (buy7Bool == 1) {
				Btn7A.SetActive (false);
				Btn7B.SetActive (true);
			}
			if (buy8Bool == 1) {
				Btn8A.SetActive(false);
				Btn8B.SetActive(true);
			}
		}
	}

	// Following buttons: buyBool = 0 is to avoid to buy twice the same skin
	// when you bought a skin, buyBool = 1 to change.
	// When you select a skin that you already bought, with buyBool = 1, you don't
	// click on it again to buy it because you just want to change your skin to the one you selected.

	public void Buy1()
	{
		// If the skin is not owned, it is charged and equipped only when money allows. With 250
		// money the purchase leaves 50, and with 150 nothing happens, not even equipping.
		if (buy1Bool == 0)
		{
			// The check includes 200, so exactly 200 succeeds and leaves 0 money.
			if (money >= 200)
			{
				money -= 200;
				buy1Bool = 1;
				Btn1A.SetActive(false);
				Btn1B.SetActive(true);
				player.GetComponent<Renderer>().material = material1;
				actualMaterial = 1;
				// The three keys match the three fields Awake loads, so the next session restores
				// the purchase, the balance and the equipped skin.
				PlayerPrefs.SetInt ("buy1Int", buy1Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			// Skin already owned: equip it and save the choice without charging again.
			player.GetComponent<Renderer>().material = material1;
			actualMaterial = 1;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}

	/// <summary>
	/// Buy2 to Buy8 follow the same steps as Buy1 and differ only in their flag, buttons, material,
	/// index and the key they save.
	/// </summary>
	public void Buy2()
	{
		if (buy2Bool == 0)
		{
			if (money >= 200)
			{
				money -= 200;
				buy2Bool = 1;
				Btn2A.SetActive(false);
				Btn2B.SetActive(true);
				player.GetComponent<Renderer>().material = material2;
				actualMaterial = 2;
				PlayerPrefs.SetInt ("buy2Int", buy2Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			player.GetComponent<Renderer>().material = material2;
			actualMaterial = 2;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}

	public void Buy3()
	{
		if (buy3Bool == 0)
		{
			if (money >= 200)
			{
				money -= 200;
				buy3Bool = 1;
				Btn3A.SetActive(false);
				Btn3B.SetActive(true);
				player.GetComponent<Renderer>().material = material3;
				actualMaterial = 3;
				PlayerPrefs.SetInt ("buy3Int", buy3Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			player.GetComponent<Renderer>().material = material3;
			actualMaterial = 3;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}
	
	public void Buy4()
	{
		if (buy4Bool == 0)
		{
			if (money >= 200)
			{
				money -= 200;
				buy4Bool = 1;
				Btn4A.SetActive(false);
				Btn4B.SetActive(true);
				player.GetComponent<Renderer>().material = material4;
				actualMaterial = 4;
				PlayerPrefs.SetInt ("buy4Int", buy4Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			player.GetComponent<Renderer>().material = material4;
			actualMaterial = 4;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}
	
	public void Buy5()
	{
		if (buy5Bool == 0)
		{
			if (money >= 200)
			{
				money -= 200;
				buy5Bool = 1;
				Btn5A.SetActive(false);
				Btn5B.SetActive(true);
				player.GetComponent<Renderer>().material = material5;
				actualMaterial = 5;
				PlayerPrefs.SetInt ("buy5Int", buy5Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			player.GetComponent<Renderer>().material = material5;
			actualMaterial = 5;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}
	
	public void Buy6()
	{
		if (buy6Bool == 0)
		{
			if (money >= 200)
			{
				money -= 200;
				buy6Bool = 1;
				Btn6A.SetActive(false);
				Btn6B.SetActive(true);
				player.GetComponent<Renderer>().material = material6;
				actualMaterial = 6;
				PlayerPrefs.SetInt ("buy6Int", buy6Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			player.GetComponent<Renderer>().material = material6;
			actualMaterial = 6;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}
	
	public void Buy7()
	{
		if (buy7Bool == 0)
		{
			if (money >= 200)
			{
				money -= 200;
				buy7Bool = 1;
				Btn7A.SetActive(false);
				Btn7B.SetActive(true);
				player.GetComponent<Renderer>().material = material7;
				actualMaterial = 7;
				PlayerPrefs.SetInt ("buy7Int", buy7Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			player.GetComponent<Renderer>().material = material7;
			actualMaterial = 7;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}
	
	public void Buy8()
	{
		if (buy8Bool == 0)
		{
			if (money >= 200)
			{
				money -= 200;
				buy8Bool = 1;
				Btn8A.SetActive(false);
				Btn8B.SetActive(true);
				player.GetComponent<Renderer>().material = material8;
				actualMaterial = 8;
				PlayerPrefs.SetInt ("buy8Int", buy8Bool);
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
			}
		} else {
			player.GetComponent<Renderer>().material = material8;
			actualMaterial = 8;
			PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
		}
	}
	
	public void DefaultColor()
	{
		// Needs no ownership check or money; saving index 0 makes Start apply material0 on the
		// next load.
		player.GetComponent<Renderer>().material = material0;
		actualMaterial = 0;
		PlayerPrefs.SetInt ("actualMaterial", actualMaterial);
	}
}
