/*
 * Scrolls the main texture offset by speed per second of game time, refreshing it every
 * updateFrequency seconds while the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class TextureScroller : MonoBehaviour {

	public float updateFrequency;
	public Vector2 speed;

	private Renderer rend;
	private Material mat;

	void Start() {
		rend = GetComponent<Renderer>();
		mat = rend.material;

		if(rend == null || mat == null)
			Debug.Log("rend or mat is null");

		StartCoroutine("ScrollTexture");

	}

	void OnEnable() {
		StartCoroutine("ScrollTexture");
	}

	void OnDisable() {
		StopCoroutine("ScrollTexture");
	}

	// Grafic effect on water
	public IEnumerator ScrollTexture()
	{
		while(true)
		{
			
			// The wait comes before mat is used, so a run started by OnEnable, which fires before
			// Start sets mat, never touches it too early.
			yield return new WaitForSeconds(updateFrequency); // Control the update frequency 

            mat.SetTextureOffset("_MainTex", speed * Time.time); 
		}
	}
}
