using UnityEngine;

/// <summary>
/// Glass that a ball can break; GlassBreaker reads the thresholds and calls BreakIt. isDead is set
/// once the run is over.
/// </summary>
public class BreakGlass : MonoBehaviour {

	public static bool isDead;

	public float SlowdownCoefficient;
	public bool BreakByVelocity;
	public float BreakVelocity;
	public bool BreakByImpulse;
	public float BreakImpulse;

	public void BreakIt()
	{
		// Broken glass is gone, scores and earns a coin. The coins are saved at once, since
		// ShopManager.Awake reads them back at the next load.
		Destroy (gameObject);
		Ball.score++;
		ShopManager.money++;
		PlayerPrefs.SetInt ("money", ShopManager.money);
	}
}
