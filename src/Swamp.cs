/*
 * Stuns the first Virus touching it for stunTime, grants one money and removes itself; untouched,
 * it expires after liveTime.
 */
using UnityEngine;

public class Swamp : MonoBehaviour {

	public float liveTime;
	private float stunTime;

	void Start () {
		Destroy(gameObject,liveTime);
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Virus")) {
			other.GetComponent<Virus>().Stun(stunTime);
			GameManager.instance.AddMoney(1);
			gameObject.collider.enabled = false;
			Destroy(gameObject);
		}
	}

	public void SetStunTime(float time) {
		stunTime = time;
	}
}
