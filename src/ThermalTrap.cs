/*
 * Throws a trap along an arc toward a target point and leaves a swamp carrying the stun time where
 * it lands. MoveTrap sets the path and starts flight; Update then moves it each frame until its
 * height drops below 0.1.
 */
using UnityEngine;

public class ThermalTrap : MonoBehaviour 
{
	public GameObject swampPrefab;
	public float speed;
	public float trajectoryHeight;
	private Vector3 startPos;
	private Vector3 endPosition;
	private Vector3 currentPosition;
	private bool move;
	private float timerThrow;
	private float t;
	private float stunTime;

	public void MoveTrap(Vector3 pos, float stunT)
	{
		stunTime = stunT;
		startPos = this.transform.position;
		endPosition = pos;
		// Flight lasts distance divided by speed: 4 units at speed 2 takes 2 seconds.
		timerThrow = (this.transform.position - endPosition).magnitude;
		t = timerThrow;
		move = true;
	}

	void Update()
	{
		if (move)
		{
			t -= Time.deltaTime * speed;
			currentPosition = Vector3.Lerp(endPosition, startPos, t / timerThrow);
			// The sine adds height that is zero at both ends and peaks halfway.
			currentPosition.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(t / timerThrow) * Mathf.PI);
			this.transform.position = currentPosition;
			if (this.transform.position.y < 0.1f)
			{
				GameObject swamp = Instantiate(swampPrefab, endPosition, Quaternion.identity) as GameObject;
				swamp.GetComponent<Swamp>().SetStunTime(stunTime);
				Destroy(this.gameObject);
				move = false;
				return;
			}
		}
	}

	void OnCollision(Collider other)
	{
		if (other.CompareTag ("Virus")) 
		{
			other.GetComponent<Virus>().Stun(stunTime);
		}
		Destroy (this.gameObject);
	}
}
