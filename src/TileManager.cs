/*
 * Endless-level spawner: on start it places one of three obstacle groups at the spawn point's
 * depth. Each time the player leaves this trigger while alive, it places another group and jumps
 * the trigger 7.5 units ahead of the player, ready to be crossed again.
 */
using UnityEngine;

public class TileManager : MonoBehaviour {

	public GameObject groupe1;
	public GameObject groupe2;
	public GameObject groupe3;
	public Transform spawn;
	public Transform player;
	private int groupeNb;

	void Start () {
		groupeNb = Random.Range (0, 3);
		if (groupeNb == 0) {
			// x is fixed at 3.5 and y at 0; only the depth follows spawn.
			Instantiate (groupe1, new Vector3 (3.5f, 0, spawn.position.z), spawn.rotation);
		}
		if (groupeNb == 1) {
			Instantiate (groupe2, new Vector3 (3.5f, 0, spawn.position.z), spawn.rotation);
		}
		if (groupeNb == 2) {
			Instantiate (groupe3, new Vector3 (3.5f, 0, spawn.position.z), spawn.rotation);
		}
	}
	
	void OnTriggerExit(Collider other){
		if (other.tag == "Player" && !BreakGlass.isDead) {
			groupeNb = Random.Range (0, 3);
			if (groupeNb == 0) {
				Instantiate (groupe1, new Vector3 (3.5f, 0, spawn.position.z), spawn.rotation);
			}
			if (groupeNb == 1) {
				Instantiate (groupe2, new Vector3 (3.5f, 0, spawn.position.z), spawn.rotation);
			}
			if (groupeNb == 2) {
				Instantiate (groupe3, new Vector3 (3.5f, 0, spawn.position.z), spawn.rotation);
			}
			transform.position = player.position + new Vector3(0,0,7.5f);
		}
	}
}
