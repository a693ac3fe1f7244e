/*
 * Spins the object about axis in a coroutine, one rotation step every updateFreq seconds, and
 * resumes spinning when re-enabled.
 */
using UnityEngine;
using System.Collections;

public class Rotator : MonoBehaviour {

	public float speed;
	public Vector3 axis;
	public float updateFreq;

	private Transform trans;
	private WaitForSeconds wait;
	private bool started;

	void Start() {
		trans = GetComponent<Transform>();
		wait = new WaitForSeconds(updateFreq);
		StartCoroutine("Spin");
	}
	
	void OnEnable() {
		// The first enable is skipped because Start launches Spin once trans and wait are set.
		if(started) StartCoroutine("Spin");
		started = true;
	}
	
	IEnumerator Spin()
	{
		while(true)
		{
			trans.Rotate(axis * speed * Time.deltaTime);
			yield return wait;
		}
	}
}
