// Stand-in for Unity's UI components (UnityEngine.UI: Image, Text, CanvasScaler); each change of
// what they show is reported to the host.
namespace UnityEngine.UI
{
	/// <summary>What Image and Text share: their tint.</summary>
	public class Graphic : Behaviour
	{
		Color tint = new Color(1f, 1f, 1f, 1f);

		public Color color
		{
			get { return tint; }
			set
			{
				Engine.Report(name + " color", tint.Values(), value.Values());
				tint = value;
			}
		}
	}

	public class Image : Graphic
	{
		Sprite shown;

		public Sprite sprite
		{
			get { return shown; }
			set
			{
				if (shown != value)
				{
					Engine.Report(name + " sprite " + (value == null ? "none" : value.name));
				}
				shown = value;
			}
		}

		public bool raycastTarget { get; set; } = true;

		/// <summary>The placeholder art has no size of its own.</summary>
		public void SetNativeSize()
		{
		}
	}

	public class Text : Graphic
	{
		string shown = "";

		public string text
		{
			get { return shown; }
			set
			{
				if (shown != value)
				{
					Engine.Report(name + " text " + (value ?? "").Replace("\n", "\\n"));
				}
				shown = value;
			}
		}
	}

	public class CanvasScaler : Behaviour
	{
		float match;

		public Vector2 referenceResolution { get; set; } = new Vector2(750f, 1334f);

		public float matchWidthOrHeight
		{
			get { return match; }
			set
			{
				Engine.Report(name + " matchWidthOrHeight", new double[] { match }, new double[] { value });
				match = value;
			}
		}
	}
}
