// Stand-in for Unity's UI (UnityEngine.UI): labels, images, buttons, sliders and canvases hold
// their values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue = 0;
		public float maxValue = 1;
		/// <summary>Clamped to the slider's range.</summary>
		public float value { get { return current; } set { current = System.Math.Clamp(value, minValue, maxValue); } }
	}

	public class Canvas : Behaviour { }
	public class GridLayoutGroup : Behaviour { }
}
