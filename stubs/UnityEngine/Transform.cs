// Stand-in for Unity's Transform and RectTransform. There is no hierarchy, so the local and the
// world position are the same; every move and turn is reported to the host through Engine.
namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 position3;
		Vector3 angles;

		public Vector3 localPosition
		{
			get { return position3; }
			set
			{
				if (position3 == value)
				{
					return;
				}
				Engine.Report(name + " moved", new double[] { position3.x, position3.y }, new double[] { value.x, value.y });
				position3 = value;
			}
		}

		public Vector3 position
		{
			get { return localPosition; }
			set { localPosition = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return angles; }
			set
			{
				if (angles == value)
				{
					return;
				}
				Engine.Report(name + " rotated", new double[] { angles.z }, new double[] { value.z });
				angles = value;
			}
		}

		/// <summary>Draw order only; the stand-in draws nothing.</summary>
		public void SetAsLastSibling()
		{
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
	}
}
