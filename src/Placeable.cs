/*
 * Tracks whether a grid tile holds a turret, keeping currentTurret and isEmpty in step when
 * setting or clearing it.
 */
using UnityEngine;

public class Placeable : MonoBehaviour {
	
	private Vector2 gridPos;
	public Turret currentTurret;
	public bool isEmpty = true;

	public void DestroyTurret() {
		Destroy (currentTurret.gameObject);
		currentTurret = null;
		isEmpty = true;
	}

	public void SetTurret(GameObject turret) {
		isEmpty = false;
		currentTurret = turret.GetComponent<Turret> ();
	}
	
}
