/*
 * Shoots missiles at the first Virus that entered its range.
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps virusQueue in entry order and always aims at index 0, so the earliest virus still in range
/// is shot first.
/// </summary>
public class Inductor : MonoBehaviour
{
	public Vector3 castPosition; // from which position the missiles are chucked
	public int damage; // how much damage the missile produces
	public float cooldown; // delay between missile hits
	public GameObject missile; // this object holds main characteristics of the missile
	public SphereCollider col; // in which radius the viruses are being detected
	public float colliderRadius; // how large is field around the turret which detects viruses
	public GameObject rangeIndicator; // pole which shows range of the turret
	private bool attacking;
	public List<GameObject> virusQueue = new List<GameObject>();

	void OnEnable()
	{
		SetColliderRadius(colliderRadius);
		// Keeps the configured cast height but moves x and z onto the turret, so missiles start
		// above wherever the turret stands.
		castPosition = new Vector3(this.transform.position.x, castPosition.y, this.transform.position.z);
	}

	/// <summary>
	/// Clearing the flag lets the next OnTriggerEnter start the coroutine again after re-enabling.
	/// </summary>
	void OnDisable()
	{
		if (attacking) 
		{
			StartStopAttacking(false);
		}
	}

	void SetColliderRadius(float radius)
	{
		col.radius = radius;
		rangeIndicator.transform.localScale = Vector3.one * radius; // update rangeIndicator with the right scale
	}

	void StartStopAttacking(bool state)
	{
		if (state) 
		{
			StartCoroutine("AttackViruses");
		} 
		else 
		{
			StopCoroutine("AttackViruses");
		}
		attacking = state;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Virus")) 
		{
			virusQueue.Add (other.gameObject);
			Virus virus = other.GetComponent<Virus>();
			virus.ShowHealthbar();
			// Lets a kill by any tower drop this virus from the queue; OnTriggerExit and
			// RemoveVirus unsubscribe it again.
			virus.OnVirusDead += RemoveVirus;
			if (virusQueue.Count >= 1 && !attacking) // there is at least 1 virus in the radius
			{
				StartStopAttacking (true);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag ("Virus")) 
		{
			other.GetComponent<Virus>().OnVirusDead -= RemoveVirus;
			RemoveVirus(other.gameObject);
		}
	}

	IEnumerator AttackViruses()
	{
		while (true) 
		{
			ShootMissile();
			// The first missile fires as soon as the coroutine starts, the rest every cooldown
			// seconds.
			yield return new WaitForSeconds(cooldown);
		}
	}

	void ShootMissile()
	{
		if (virusQueue.Count <= 0) return; // there are no viruses, ignore this attack

		Virus virus = virusQueue[0].GetComponent<Virus>();
		if(virus == null) return; // virus can't be null

		GameObject obj = Instantiate(missile, castPosition, Quaternion.identity) as GameObject;
		obj.GetComponent<Missile>().SetTarget(virus.transform, damage);
	}

	public void VirusKilled(Virus virus)
	{
		virusQueue.Remove(virus.gameObject);
		if (virusQueue.Count <= 0)
		{
			StartStopAttacking (false);
		}
	}

	/// <summary>
	/// Runs from OnTriggerExit and as the death callback; removing a handler that is no longer
	/// attached does nothing in C#, so the double unsubscribe is harmless.
	/// </summary>
	void RemoveVirus(GameObject g)
	{
		g.GetComponent<Virus>().OnVirusDead -= RemoveVirus;
		virusQueue.Remove (g);
		if (virusQueue.Count <= 0)
		{
			StartStopAttacking (false);
		}
	}
}
