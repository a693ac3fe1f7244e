/*
 * Homes a missile on a Virus, stepping every updateFrequency seconds, and destroys it when the
 * target dies or when it hits a Virus-tagged collider, dealing damage, spawning a particle and
 * shaking the camera. SetTarget must run first, as it starts the movement.
 */
using System.Collections;
using UnityEngine;

public class Missile : MonoBehaviour 
{
	public float updateFrequency;
	public float moveSpeed;
	public GameObject particle;

	private Transform targetTransform;
	private Virus v;
	private int damage;
	
	public void SetTarget(Transform target, int dmg)
	{
		targetTransform = target;
		v = targetTransform.GetComponent<Virus>();
		damage = dmg;
		StartCoroutine("MoveMissile");
	}

	IEnumerator MoveMissile () 
	{
		while (true)
		{
			// Step length is the last frame's deltaTime times moveSpeed.
			transform.position = Vector3.MoveTowards(transform.position, targetTransform.position, (Time.deltaTime * moveSpeed));
			if (v.isDead)
			{
				Destroy(gameObject);
				break;
			}
			yield return new WaitForSeconds(updateFrequency);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Virus"))
		{
			Virus target = col.GetComponent<Virus>();
			target.TakeDamage(damage);
			Destroy(gameObject);
			Instantiate(particle, transform.position, Quaternion.identity);
			CameraShaker.shaker.Shake(0.3f, 0.2f);
		}
	}
}
