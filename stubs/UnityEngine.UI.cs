// Stand-in for Unity's UI (UnityEngine.UI): the image fill, text and slider that the scripts use.
using System;

namespace UnityEngine.UI {

	public class Image : Behaviour {
		float fill;

		// Unity keeps the fill between 0 and 1.
		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}
}
