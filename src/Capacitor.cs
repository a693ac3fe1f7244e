using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the viruses inside its trigger in entry order and hits the first one every cooldown while
/// any remain.
/// </summary>
public class Capacitor : MonoBehaviour {

	public bool isLaser; // Laser capacitors emit light (!)
	public Transform castTransform;
	public float castPositionY;
	public Color[] attackColors; //Index 0 is initial color, index 1 is end color
	public int damage;
	public float cooldown;
	public SphereCollider col;
	public float colliderRadius;
	public GameObject rangeIndicator;
	public Color haloColor; // For some capacitors
	public float HaloSize;

	public LineRenderer attackVisual;
	public float startWidth; // Visuals thing: line attack thickness at origin and at target
	public float endWidth;
	Light halo; //Also for a certain capacitors (usually the 3rd one in the list)

	bool cachedLight;
	bool attacking;

	public List<GameObject> virusQueue = new List<GameObject>(); // Queue of viruses in range currently, gets diminished when viruses die

	// Activates and deactivates attacks, so the routine doesnt get lost because the object is deactivated
	public void StartStopAttacking(bool state) {
		// Started by name so StopCoroutine by the same name can stop it.
		if (state) StartCoroutine ("AttackViruses");
		else StopCoroutine ("AttackViruses");
		attacking = state;
	}

	void OnEnable() {
		// Cache first time (it then always gets activated when placed)
		if(!cachedLight && isLaser) {
			halo = castTransform.GetComponent<Light>();
			cachedLight = true;
		}

		// Hide attacking thing and set it up
		attackVisual.enabled = false;
		SetColliderRadius(colliderRadius);
		// Keeps the turret's x and z but uses a fixed world height.
		castTransform.position = new Vector3(transform.position.x, castPositionY, transform.position.z);
		attackVisual.SetWidth(startWidth, endWidth);
		// attackColors needs at least two entries.
		attackVisual.SetColors(attackColors[0], attackColors[1]);

		// Apply colour settings to lamp
		if (halo != null) {
			halo.color = haloColor;
			halo.range = HaloSize;
		}
	}

	void OnDisable() {
		// Stop attacking when deselected or destroyed (just on placement because when theyre destroyed theyre already deselected, so place to stop attacking)
		if (attacking)
			StartStopAttacking (false);
		// No exit message comes while off: drop the queue, on enabling the viruses in range enter again
		foreach (GameObject g in virusQueue.ToArray ()) RemoveVirus (g);
	}

	void SetColliderRadius(float radius) {
		col.radius = radius;
		// A radius of 3 scales the indicator to (3,3,3).
		rangeIndicator.transform.localScale = Vector3.one * radius;
	}

	void Attack() {
		if (virusQueue.Count <= 0)
					return;
				GameObject g = virusQueue[0]; // First in the queue should be the first to get to the range
				Virus v = g.GetComponent<Virus>();

				// Returns without scheduling the hide, so the previous line state stays as it is.
				if (v == null) // Null virus or still null (to avoid infinite null error)
					return;

				attackVisual.enabled = true;
				attackVisual.SetPosition (0, castTransform.position);
				attackVisual.SetPosition (1, v.transform.position + Vector3.up * 0.5f);
				v.TakeDamage (damage);

		// Hide the line attack effect after cooldown (eg: laser effect should last less than the "bullet blast" effect)
		Invoke ("HideVisualAfter", cooldown);
	}

	void HideVisualAfter() {
		attackVisual.enabled = false;
	}

	// Enter effect range
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("Virus")) {
			virusQueue.Add(other.gameObject);
			Virus v = other.GetComponent<Virus>();
			v.ShowHealthbar();
			v.OnVirusDead += RemoveVirus;
			// Only the first virus starts the loop, so extra entries don't start duplicate
			// coroutines.
			if(virusQueue.Count == 1) StartStopAttacking(true);
		}
	}

	// Exit effect range
	void OnTriggerExit(Collider other) {
		if (other.CompareTag ("Virus")) {
			// Unsubscribing a handler that isn't attached is a no-op for C# events.
			other.GetComponent<Virus>().OnVirusDead -= RemoveVirus; // Remove from event
			RemoveVirus(other.gameObject);
		}
	}

	// Coroutine to attack violently, indefinitely
	IEnumerator AttackViruses() {
		while (true) {
			Attack();
			// The first attack lands as soon as the loop starts, then once per cooldown.
			yield return new WaitForSeconds(cooldown);
		}
	}

	// Remove virus when inactive AND killed
	void RemoveVirus(GameObject g) {
		g.GetComponent<Virus>().OnVirusDead -= RemoveVirus;
		// Removing a virus that isn't in the list does nothing.
		virusQueue.Remove (g);
		// Stops when empty so the next virus that enters, with the count back at 1, restarts it.
		if (virusQueue.Count <= 0) StartStopAttacking (false);
	}

}
