// Stand-in for Unity's built-in components that the project's code uses: AudioSource (each play
// and stop is reported to the host), SpriteRenderer, Animator and CanvasGroup.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Report("sound " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying)
			{
				isPlaying = false;
				Engine.Report("sound stop");
			}
		}
	}

	public sealed class SpriteRenderer : Component
	{
	}

	/// <summary>Plays nothing; turning it on and off is reported.</summary>
	public sealed class Animator : Behaviour
	{
	}

	public sealed class CanvasGroup : Component
	{
		float groupAlpha = 1f;

		public float alpha
		{
			get { return groupAlpha; }
			set
			{
				Engine.Report(name + " alpha", new double[] { groupAlpha }, new double[] { value });
				groupAlpha = value;
			}
		}
	}
}
