using UnityEngine;
using UnityEngine.EventSystems;

public class CameraDrag : MonoBehaviour 
{
	public Vector3 groundPoint = new Vector3();
	public Vector3 groundNormal = new Vector3();

	private Plane groundPlane;
	private bool dragging = false;
	private Vector3 mouseDownPos;
	private Vector3 dragVector;
	private float hitDist;
	private RaycastHit hit;
	private Ray ray;
	private Camera cam;
	
	void Start ()
	{
		// The plane is built once, so later changes to groundPoint or groundNormal have no effect.
		groundPlane = new Plane(groundNormal, groundPoint);
		cam = Camera.main;
	}
	
	
	void Update()
	{
		// if we're pressing with the left mouse button
		if (Input.GetMouseButton(0))
		{
			// we need to know the mouse position in the world (relative to the camera)
			ray = cam.ScreenPointToRay(Input.mousePosition);

			// if we are dragging
			if (dragging)
			{
				// calculate the mouse position in the world
	  			groundPlane.Raycast(ray, out hitDist);
	  			Vector3 mousePos = ray.GetPoint(hitDist);

				// move the camera by the difference of the points
				cam.transform.position += (mouseDownPos - mousePos);
			}

			// if not dragging but the mouse has just been pressed down
			else if (Input.GetMouseButtonDown(0))
			{
				// A press that starts over UI never begins a drag. This needs an EventSystem in
				// the scene.
				if (!EventSystem.current.IsPointerOverGameObject())
				{
					dragging = true;

					// we calculate the initial mouse position in the world
					groundPlane.Raycast(ray, out hitDist);
					mouseDownPos = ray.GetPoint(hitDist);
				}
			}
		}

		// if we released the left mouse button, stop dragging
		else
		{
			// Any frame without the button held ends the drag.
			dragging = false;
		}
	}	
}
