// Stand-in for the game engine (UnityEngine): cameras, colliders, renderers and the rest of the
// components the game uses. Nothing is drawn; state is kept so that the game can read it back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A perspective camera looking along its own z axis onto Screen.width x Screen.height.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main { get { return Host.Find<Camera>(c => c.enabled && c.CompareTag("MainCamera")); } }

		float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Mathf.PI / 360f); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width * 0.5f + l.x * Focal / l.z, Screen.height * 0.5f + l.y * Focal / l.z, l.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 l = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1f);
			return new Ray(transform.position, transform.rotation * l);
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam.WorldToScreenPoint(worldPoint); }
	}

	public class Canvas : Behaviour { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		// The nearest enabled sphere on an active object whose layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (SphereCollider c in Host.All<SphereCollider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 oc = c.transform.position - ray.origin;
				float t = Vector3.Dot(oc, ray.direction), d2 = Vector3.Dot(oc, oc) - t * t, r2 = c.radius * c.radius;
				if (d2 > r2) continue;
				t -= (float)Math.Sqrt(r2 - d2);
				if (t >= 0f && t <= best) { best = t; hitInfo.collider = c; }
			}
			return hitInfo.collider != null;
		}
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source)
		{
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; textures.TryGetValue(name, out t); return t; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; offsets.TryGetValue(name, out v); return v; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material() };
		Material own;
		// The renderer's own copy, made on first use, as the engine does.
		public Material material { get { if (own == null) sharedMaterials[0] = own = new Material(sharedMaterials[0]); return own; } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}

	public class Light : Behaviour
	{
		public Color color;
		public float range;
	}

	// Parameters are kept, so that a check can read them back.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetTrigger(string name) { values[name] = true; }
		public bool GetBool(string name) { bool v; values.TryGetValue(name, out v); return v; }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
