/*
 * Picks one of five skybox materials at random when the scene starts.
 */
using UnityEngine;

public class Texture : MonoBehaviour {
	public Material m0;
	public Material m1;
	public Material m2;
	public Material m3;
	public Material m4;

	public Color c0;
	public Color c1;
	public Color c2;
	public Color c3;
	public Color c4;


	public int sky;

	void Start () {
		// The integer overload excludes 5, so this gives 0 to 4, one value per material.
		sky = Random.Range (0, 5);
		if (sky == 0) {
			RenderSettings.skybox = m0; 
		}
		if (sky == 1) {
			RenderSettings.skybox = m1; 
		}
		if (sky == 2) {
			RenderSettings.skybox = m2; 
		}
		if (sky == 3) {
			RenderSettings.skybox = m3; 
		}
		if (sky == 4) {
			RenderSettings.skybox = m4; 
		}

	}
}
