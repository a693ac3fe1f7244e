using UnityEngine;

/// <summary>
/// Once set moving, the plug travels to its socket and loads the level on arrival.
/// </summary>
public class EthernetPlug : MonoBehaviour {

	public Transform socket;
	public float speed = 2f;

	bool move;

	public void SetMove(bool state) {
		move = state;
	}

	void Update () {
		if (!move) return;
		transform.position = Vector3.MoveTowards (transform.position, socket.position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, socket.position) <= 0f) {
			move = false;
			MainMenuManager.instance.LoadActualLevel ();
		}
	}
}
