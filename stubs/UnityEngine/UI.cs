// Stand-in for the Unity engine: the UI controls the scripts use (UnityEngine.UI Text, Image, Slider,
// Toggle, Button) and the empty UnityEngine.SceneManagement namespace that a using line names.
// A Button holds the inspector wiring: on click, on pointer down and on pointer up it sends the
// named method to the target object (by default its own), with the argument object if one is set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Slider : Behaviour
	{
		float current;
		public float value { get { return current; } set { current = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Toggle : Behaviour
	{
		public bool isOn { get; set; }
	}

	public class Button : Behaviour
	{
		public GameObject target { get; set; }
		public string onClick { get; set; }
		public string onDown { get; set; }
		public string onUp { get; set; }
		public GameObject argument { get; set; }

		// "Component.method" calls that component alone, as an inspector entry does; a bare method
		// name goes to every script of the target, as SendMessage does.
		internal void Deliver(string kind)
		{
			string method = kind == "click" ? onClick : kind == "down" ? onDown : onUp;
			if (string.IsNullOrEmpty(method)) return;
			GameObject receiver = target != null ? target : gameObject;
			int dot = method.LastIndexOf('.');
			if (dot > 0)
			{
				foreach (Component c in receiver.components)
					if (c is MonoBehaviour script && c.GetType().Name == method.Substring(0, dot))
						EngineLoop.Call(script, method.Substring(dot + 1), argument);
			}
			else if (argument != null) receiver.SendMessage(method, argument);
			else receiver.SendMessage(method);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
