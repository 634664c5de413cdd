// Stand-in for the Unity player loop: not part of Unity's API, but what the host (the scene
// player in example/ and the tests) calls to drive the engine stand-in. It holds the scene's
// objects, runs simulated frames (Start, Update, tweens, coroutines, Invoke, LateUpdate) and
// collects every change on screen so that the host can print it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal long readyFrame;
		internal double readyTime;
		internal Coroutine waitFor;
		internal bool finished;
	}

	public static class Engine
	{
		/// <summary>Length of one simulated frame in seconds.</summary>
		public const float FrameTime = 0.02f;

		sealed class Change
		{
			public string Key;
			public string Text;
			public double[] Before;
			public double[] After;
			public int[] Direction;
			public int Steps;
		}

		sealed class PendingInvoke
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Due;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<Change> changes = new List<Change>();
		static long frame;

		/// <summary>While true, AddComponent does not wake components and no change is reported.</summary>
		internal static bool Loading { get; private set; }

		internal static long FrameCount
		{
			get { return frame; }
		}

		internal static double Now
		{
			get { return frame * (double)FrameTime; }
		}

		/// <summary>
		/// Drops every object, coroutine, tween and pending change, and starts time at zero: a new run,
		/// which reads its saved data and languages again.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in Live())
			{
				DestroyGameObject(go);
			}
			coroutines.Clear();
			invokes.Clear();
			LeanTween.Clear();
			changes.Clear();
			frame = 0;
			Loading = false;
			I2.Loc.LocalizationManager.Reset();
			PlayerPrefs.Reload();
		}

		/// <summary>Objects made until EndScene have their fields set by the host before any Awake.</summary>
		public static void BeginScene()
		{
			Loading = true;
		}

		/// <summary>Wakes the scene: Awake and OnEnable of every active component that has not woken.</summary>
		public static void EndScene()
		{
			Loading = false;
			foreach (GameObject go in Live())
			{
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!b.awake)
					{
						Wake(b);
					}
				}
			}
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			frame++;
			MonoBehaviour[] behaviours = Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in behaviours)
			{
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (Runs(b) && b.started)
				{
					Call(b, "Update");
				}
			}
			LeanTween.Tick();
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.finished && frame >= c.readyFrame && Now + 1e-6 >= c.readyTime && (c.waitFor == null || c.waitFor.finished))
				{
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.finished);
			foreach (PendingInvoke p in invokes.ToArray())
			{
				if (invokes.Contains(p) && Now + 1e-6 >= p.Due)
				{
					invokes.Remove(p);
					Guard(() => Find(p.Owner.GetType(), p.Method).Invoke(p.Owner, null));
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (Runs(b) && b.started)
				{
					Call(b, "LateUpdate");
				}
			}
		}

		/// <summary>Runs frames for the given number of seconds.</summary>
		public static void Run(float seconds)
		{
			long frames = (long)Math.Ceiling((decimal)seconds / (decimal)FrameTime);
			for (long i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		/// <summary>Every change on screen since the last call, a line each.</summary>
		public static List<string> TakeChanges()
		{
			List<string> lines = changes.Select(Format).ToList();
			changes.Clear();
			return lines;
		}

		/// <summary>Reports an exception as the player's console would, and goes on.</summary>
		public static void ReportError(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			MethodBase site = e.TargetSite;
			string where = site == null ? "" : " in " + site.DeclaringType?.Name + "." + site.Name;
			Report("error " + e.GetType().Name + where + ": " + e.Message);
		}

		internal static GameObject[] Live()
		{
			return objects.ToArray();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Report(string text)
		{
			if (!Loading)
			{
				changes.Add(new Change { Text = text });
			}
		}

		/// <summary>
		/// A numeric change. Steps of one value that keep going the same way (a tween) stand in one
		/// line, from the value before the first step to the last.
		/// </summary>
		internal static void Report(string key, double[] before, double[] after)
		{
			if (Loading || before.SequenceEqual(after))
			{
				return;
			}
			int[] direction = after.Select((v, i) => Math.Sign(v - before[i])).ToArray();
			Change last = changes.LastOrDefault(c => c.Key == key);
			if (last != null && last.After != null && last.After.SequenceEqual(before)
				&& direction.Select((d, i) => d == 0 || last.Direction[i] == 0 || d == last.Direction[i]).All(ok => ok))
			{
				last.After = after;
				last.Direction = last.Direction.Select((d, i) => d != 0 ? d : direction[i]).ToArray();
				last.Steps++;
				return;
			}
			changes.Add(new Change { Key = key, Before = before, After = after, Direction = direction, Steps = 1 });
		}

		static string Format(Change c)
		{
			if (c.After == null)
			{
				return c.Text;
			}
			string after = Numbers(c.After);
			return c.Steps == 1 ? c.Key + " " + after : c.Key + " " + Numbers(c.Before) + " → " + after;
		}

		static string Numbers(double[] values)
		{
			return string.Join(" ", values.Select(v => (Math.Round(v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture)));
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awake && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy)
			{
				return;
			}
			if (!b.awake)
			{
				b.awake = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				Call(b, "OnEnable");
			}
		}

		/// <summary>A method of that name without parameters, public or not, on the type or a base type.</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					return m;
				}
			}
			return null;
		}

		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m != null && Guard(() => m.Invoke(b, null)) is IEnumerator routine)
			{
				b.StartCoroutine(routine);
			}
		}

		internal static object Guard(Func<object> call)
		{
			try
			{
				return call();
			}
			catch (Exception e)
			{
				ReportError(e);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs a coroutine on to its next yield, going into nested enumerators.</summary>
		static void Step(Coroutine c)
		{
			while (!c.finished)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					ReportError(e);
					c.finished = true;
					return;
				}
				if (c.finished)
				{
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					c.finished = c.stack.Count == 0;
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.readyFrame = frame + 1;
				c.readyTime = yielded is WaitForSeconds wait ? Now + wait.seconds : 0;
				c.waitFor = yielded as Coroutine;
				return;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner))
			{
				c.finished = true;
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new PendingInvoke { Owner = owner, Method = method, Due = Now + time });
		}

		internal static void CancelInvokes(MonoBehaviour owner)
		{
			invokes.RemoveAll(p => p.Owner == owner);
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				DestroyComponent(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed)
			{
				return;
			}
			if (c is MonoBehaviour b)
			{
				StopCoroutines(b);
				CancelInvokes(b);
				if (b.awake && b.enabled && b.gameObject.activeInHierarchy)
				{
					Call(b, "OnDisable");
				}
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		/// <summary>Clears the scene but for the objects kept with DontDestroyOnLoad.</summary>
		internal static void LoadScene(string sceneName)
		{
			Report("scene " + sceneName);
			foreach (GameObject go in Live())
			{
				if (!go.keptOnLoad)
				{
					DestroyGameObject(go);
				}
			}
			LeanTween.Clear();
		}
	}
}
