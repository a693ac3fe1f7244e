/*
 * Three camera states, enum values 0 to 2 in declared order.
 */
using UnityEngine;

public enum CameraState
{
	NormalMode,
	BuildMode,
	ZoomedMode
}
