/*
 * Throws traps at viruses in its range which are not stunned yet.
 * The trap leaves a swamp which stuns the viruses for stunTime.
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each throw goes to the earliest virus still moving; when every one in range is stunned, that
/// tick throws nothing but the cooldown still runs.
/// </summary>
public class Thermal : MonoBehaviour
{
	public float stunTime; // how long will viruses be stunned
	public Vector3 castPosition; // from which position the trapPrefab is chucked
	public float cooldown; // delay between attacks
	public SphereCollider col; // in which radius the viruses are being detected
	public float colliderRadius; // how large is area in which viruses are detected
	public GameObject rangeIndicator; // pole which shows range of the turret
	public GameObject trapPrefab; // holds all characteristics of the trap
	private bool attacking;
	public List<GameObject> virusQueue = new List<GameObject>();

	void OnEnable()
	{
		SetColliderRadius(colliderRadius);
		castPosition = new Vector3(this.transform.position.x, castPosition.y, this.transform.position.z);
	}

	void OnDisable()
	{
		if (attacking) 
		{
			StartStopAttacking(false);
		}
	}

	void Attack()
	{
		if (virusQueue.Count <= 0) return; // there are no viruses, ignore this attack
		
		Virus virus = GetNextNotStunnedVirus();
		if(virus == null) return; // virus can't be null
		
		GameObject obj = Instantiate(trapPrefab, castPosition, Quaternion.identity) as GameObject;
		// Leads the target by aiming where the virus will be after 0.5 s at its current speed.
		obj.GetComponent<ThermalTrap>().MoveTrap(virus.GetFuturePosition(0.5f), stunTime);
	}

	/// <summary>
	/// Scans in entry order; returns null only when every queued virus is stunned.
	/// </summary>
	Virus GetNextNotStunnedVirus() 
	{
		for (int i = 0; i < virusQueue.Count; ++i) 
		{
			Virus virus = virusQueue[i].GetComponent<Virus>();
			if (!virus.stunned) 
			{
				return virus;
			}
		}
		return null;
	}

	/// <summary>
	/// The flag mirrors whether AttackViruses is running, so OnTriggerEnter never starts a second
	/// copy.
	/// </summary>
	public void StartStopAttacking(bool state)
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

	void SetColliderRadius(float radius)
	{
		col.radius = radius;
		rangeIndicator.transform.localScale = Vector3.one * radius; // update rangeIndicator with the right scale
	}

	IEnumerator AttackViruses()
	{
		while (true) 
		{
			Attack();
			yield return new WaitForSeconds(cooldown);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Virus")) 
		{
			virusQueue.Add (other.gameObject);
			Virus virus = other.GetComponent<Virus>();
			virus.ShowHealthbar();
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

	/// <summary>
	/// Stops throwing once the queue empties, so the next entry restarts the coroutine fresh.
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
