// Stands in for UnityEngine.UI's Image, Text, RawImage and Slider: plain components holding what they show.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Color color = Color.white;

		/// <summary>Sets the alpha at once; the fade itself is the renderer's.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
