// Stand-in for Unity's UI package (UnityEngine.UI), not Unity: the Text, Image and Button members that the
// game's scripts call. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;

		public Sprite sprite { get; set; }

		// Kept within 0..1, as Unity does.
		public float fillAmount
		{
			get => fill;
			set => fill = value < 0 ? 0 : value > 1 ? 1 : value;
		}
	}

	public class Button : Behaviour
	{
		public bool interactable { get; set; } = true;
	}
}
