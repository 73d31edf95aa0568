/*
 * Rewrites its Text every frame as "x" plus the static ShopManager.money.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyTxt : MonoBehaviour
{

	public Text someText;

	void Awake()
	{
		someText = GetComponent<Text>();
	}


	void Update()
	{
		someText.text = "x" + ShopManager.money;
	}
}
