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
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable
	{
	}

	public class Slider : Selectable
	{
		public float value;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
