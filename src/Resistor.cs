/*
 * Checks, if there is a Virus present in the range.
 * If they are it slows them down by multiplying their speed with the slowPercent.
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Slows all viruses in range in cycles and multiplies the damage they take by bonusDamageToViruses
/// while they stay inside.
/// </summary>
public class Resistor : MonoBehaviour
{
	public float bonusDamageToViruses; // bonus damage to viruses when in the range
	public float slowPercent; // how much viruses are being slown down (1.0 = normal speed, 0.5 = 50% speed)
	public float slowTime; // how long virus is being slowed
	public float cooldown; // cooldown between two slows
	public SphereCollider col; // in which radius the viruses are being detected
	public float colliderRadius; // range of the turret
	public GameObject rangeIndicator; // pole which shows range of the turret
	private bool attacking;
	public List<GameObject> virusQueue = new List<GameObject>();

	void OnEnable()
	{
		SetColliderRadius(colliderRadius);
	}

	void OnDisable()
	{
		if (attacking) 
		{
			StartStopSlowing (false);
		}
		// No exit message comes while off: viruses in range leave as if they walked out
		foreach (GameObject g in virusQueue.ToArray ()) OnTriggerExit (g.collider);
	}

	void StartStopSlowing(bool state)
	{
		if (state) 
		{
			StartCoroutine("Slow");
		} 
		else 
		{
			StopCoroutine("Slow");
		}
		attacking = state;
	}

	void SetColliderRadius(float radius)
	{
		col.radius = radius;
		rangeIndicator.transform.localScale = Vector3.one * radius; // update rangeIndicator with the right scale
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Virus")) 
		{
			virusQueue.Add (other.gameObject);
			Virus virus = other.GetComponent<Virus>();
			virus.ShowHealthbar();
			virus.ChangeHealthbarColor(true);
			// TakeDamage multiplies each hit by this, so 1.5 turns a 10 hit into 15.
			virus.SetBonusDamage(bonusDamageToViruses);
			virus.OnVirusDead += RemoveVirus;
			if (virusQueue.Count >= 1 && !attacking) // there is at least 1 virus in the radius
			{
				StartStopSlowing (true);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag ("Virus")) 
		{
			Virus virus = other.GetComponent<Virus>();
			// 1 restores normal damage on leaving the range.
			virus.SetBonusDamage(1f);
			virus.ChangeHealthbarColor(false);
			virus.SetSpeed(1f);
			virus.OnVirusDead -= RemoveVirus;
			RemoveVirus(other.gameObject);
		}
	}

	void StartSlow()
	{
		foreach(GameObject g in virusQueue)
		{
			// SetSpeed scales the base speed, not the current one, so slows never stack: base 2 at
			// 0.5 is always 1.
			g.GetComponent<Virus>().SetSpeed(slowPercent);
		}
	}

	void RemoveSlow()
	{
		foreach(GameObject g in virusQueue)
		{
			g.GetComponent<Virus>().SetSpeed(1f);
		}
	}

	/// <summary>
	/// With slowTime 2 and cooldown 3, viruses crawl for 2 s, then run for 3 s, repeating. A virus
	/// entering mid-cycle is slowed only at the next StartSlow.
	/// </summary>
	IEnumerator Slow()
	{
		while (true) 
		{
			StartSlow();
			yield return new WaitForSeconds(slowTime);
			RemoveSlow();
			yield return new WaitForSeconds(cooldown);
		}
	}

	void RemoveVirus(GameObject g)
	{
		g.GetComponent<Virus>().OnVirusDead -= RemoveVirus;
		virusQueue.Remove (g);
		if (virusQueue.Count <= 0)
		{
			StartStopSlowing (false);
		}
	}
}
