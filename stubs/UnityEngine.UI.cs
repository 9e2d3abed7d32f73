// A plain stand-in for Unity's UI, which can't be had here: the members the scripts call.
namespace UnityEngine.UI {
	/// <summary>
	/// A Text's or Image's colour starts opaque.
	/// </summary>
	public class Graphic : MonoBehaviour {
		public Color color = new Color { a = 1f };
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
	}

	public class Dropdown : MonoBehaviour {
		public int value;
	}
}
