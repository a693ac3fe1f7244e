// Stand-in for the game engine's UI (UnityEngine.UI, UnityEngine.EventSystems): widgets keep their
// state and draw nothing. Whether the pointer is over UI is the host's to say (Host.pointerOverUI).
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1f, value;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		void OnEnable() { current = this; }
		public bool IsPointerOverGameObject() { return Host.pointerOverUI; }
	}
}
