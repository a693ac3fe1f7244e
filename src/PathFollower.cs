using UnityEngine;

public class PathFollower : MonoBehaviour {

	public Transform[] waypoints;
	public int currentWaypoint;
	public bool reachedDest;
	public float radius; // Distance between waypoint and path follower in which it goes to the next waypoint (so the change of direction is smoother)

	private Vector3 dir;
	public Vector3 GetDirection() {
		return dir;
	}
	private Virus virus;
	private float moveSpeed; // Move speed initialized in the script (cached)
	
	void Start () {
		// GetComponentsInChildren returns the container's own Transform first, so index 0 is the
		// container and the real path starts at index 1.
		waypoints = GameManager.instance.waypointObject.GetComponentsInChildren<Transform>();
		virus = GetComponent<Virus>();
		moveSpeed = virus.GetSpeed();

	}

	// Set viruses' speed if needed (when stunned, for example)
	public void SetSpeed(float spd) {
		moveSpeed = spd;
	}

	// Viruses will redo the path when they reach the viruses base
	public void Reset() {
		// Clean settings
		transform.position = waypoints[1].position;
		// Restart at 1, because index 0 is the waypoint container, not a waypoint.
		currentWaypoint = 1;
		reachedDest = false;
	}

	void Update() {
		if(!reachedDest) { // Path not complete
			// Calculate direction towards the current waypoint
			dir = ( waypoints[currentWaypoint].position - transform.position ).normalized;

			// Move towards current waypoint
			transform.Translate( dir * Time.deltaTime * moveSpeed ) ; // Using Translate for simplicity

			// If virus is near the waypoint, go to next one
			if( Vector3.Distance( transform.position, waypoints[ currentWaypoint ].position )  <= radius )	currentWaypoint ++;
			
			// End path
			if( currentWaypoint >= waypoints.Length && !reachedDest ) {
				// Set before notifying so later frames stop indexing waypoints, since
				// currentWaypoint now equals the array length.
				reachedDest = true;
				virus.ReachedDestination ();
			}
		}
	}
}
