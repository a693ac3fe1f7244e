using UnityEngine;

/// <summary>
/// Glides the main camera to the view of its CameraState, then leaves it alone so that
/// CameraDrag can pan it.
/// </summary>
public class CameraController : MonoBehaviour {

	public CameraState state;
	public float glideSpeed = 20f;

	[Header("Views")]
	public Vector3 normalPosition;
	public Vector3 normalRotation;
	public Vector3 buildModePosition;
	public Vector3 buildModeRotation;
	public Vector3 zoomOffset; // from the selected tile, seen with the build mode rotation

	Vector3 target;
	bool gliding;

	public void SetCameraToNormalState() {
		SetState (CameraState.NormalMode, normalPosition, normalRotation);
	}

	public void SetCameraToBuilModeState() {
		SetState (CameraState.BuildMode, buildModePosition, buildModeRotation);
	}

	public void SetCameraToZoomedState(Transform tile) {
		SetState (CameraState.ZoomedMode, tile.position + zoomOffset, buildModeRotation);
	}

	void SetState(CameraState s, Vector3 position, Vector3 rotation) {
		state = s;
		target = position;
		transform.rotation = Quaternion.Euler (rotation.x, rotation.y, rotation.z);
		gliding = true;
	}

	void Update () {
		if (!gliding) return;
		transform.position = Vector3.MoveTowards (transform.position, target, glideSpeed * Time.deltaTime);
		if (Vector3.Distance (transform.position, target) <= 0f)
			gliding = false;
	}
}
