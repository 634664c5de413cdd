// Stand-in for Loom, the helper that queues work for Unity's main thread. The project never queues
// anything on it, so clearing the queue has nothing to drop.
public class Loom
{
	static readonly Loom current = new Loom();

	public static Loom Current
	{
		get { return current; }
	}

	public void clear()
	{
	}
}
