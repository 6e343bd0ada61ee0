// Stand-in of the Unity engine: UnityEngine.UI and UnityEngine.EventSystems as the scripts use them.
// The components keep their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}

	public class PointerEventData
	{
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1f;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		internal bool pressed;

		public virtual void OnPointerDown(PointerEventData eventData) { pressed = true; }
		public virtual void OnPointerUp(PointerEventData eventData) { pressed = false; }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable
	{
	}

	public class Slider : Selectable
	{
		public float minValue;
		public float maxValue = 1f;
		float current;

		public float value
		{
			get { return current; }
			set { current = Mathf.Clamp(value, minValue, maxValue); }
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
