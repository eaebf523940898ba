// Stand-in for the engine's UI components: fields that hold what a player would see or type.
namespace UnityEngine.UI
{
	public class Button : Behaviour { }

	public class Image : Behaviour
	{
		public Color color;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
