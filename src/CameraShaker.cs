using UnityEngine;

/// <summary>
/// Shakes the camera by a random offset each frame and takes the offset away when done.
/// </summary>
public class CameraShaker : MonoBehaviour {

	public static CameraShaker shaker;

	Vector3 offset;
	float timeLeft;
	float strength;

	void Awake () {
		shaker = this;
	}

	public void Shake(float time, float strength) {
		timeLeft = time;
		this.strength = strength;
	}

	void Update () {
		transform.position = transform.position - offset;
		offset = new Vector3 ();
		if (timeLeft <= 0f) return;
		timeLeft -= Time.deltaTime;
		if (timeLeft > 0f)
			offset = new Vector3 (Random.Range (-strength, strength), Random.Range (-strength, strength), Random.Range (-strength, strength));
		transform.position = transform.position + offset;
	}
}
