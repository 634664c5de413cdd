// The scene player: the Unity player's part, which this machine lacks. It builds the scene of one
// component, runs frames on the engine stand-in, hands it the player's taps, drops, swipes and
// drags, and returns every change on screen that each command brought.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public sealed class ScenePlayer
{
	static readonly Assembly game = typeof(StageManager).Assembly;
	static readonly Dictionary<ushort, OpCode> opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
		.Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => (ushort)o.Value);

	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
	readonly Dictionary<Type, Component> holders = new Dictionary<Type, Component>();
	readonly Queue<Component> unfilled = new Queue<Component>();
	MonoBehaviour loaded;

	/// <summary>Plays every command of the input, printing after each what it changed.</summary>
	public void Play(TextReader input, TextWriter output)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			foreach (string change in Run(line))
			{
				output.WriteLine(change);
			}
		}
	}

	/// <summary>Runs one command and the frames it takes; returns what changed on screen.</summary>
	public List<string> Run(string command)
	{
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		List<string> lines = new List<string>();
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return lines;
		}
		try
		{
			string said = Execute(words);
			lines.AddRange(Engine.TakeChanges());
			if (said != null)
			{
				lines.Add(said);
			}
		}
		catch (Exception e)
		{
			Engine.ReportError(e);
			lines.AddRange(Engine.TakeChanges());
		}
		if (words[0] != "wait")
		{
			Engine.Frame();
		}
		lines.AddRange(Engine.TakeChanges());
		return lines;
	}

	string Execute(string[] words)
	{
		switch (words[0])
		{
			case "screen":
				Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), true);
				return null;
			case "select":
				(UnityEngine.Object.FindObjectOfType<StageManager>() ?? new GameObject("StageManager").AddComponent<StageManager>()).selectStage(int.Parse(words[1]));
				return null;
			case "load":
				return Load(words[1]);
			case "tap":
				return Tap(words[1], words.Skip(2).ToArray());
			case "drop":
				return Drop(words[1], words[2]);
			case "page":
				GameObject.Find("Scroll View").GetComponent<SnapScrollRect>().ScrollTo(int.Parse(words[1]), 0);
				return null;
			case "swipe":
				LeanTouch.Swipe(new Vector2(Number(words[1]), Number(words[2])));
				return null;
			case "drag":
				return Drag(words[1], new Vector2(Number(words[2]), Number(words[3])));
			case "wait":
				Engine.Run(Number(words[1]));
				return null;
			default:
				return "unknown command " + words[0];
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Builds the scene of one component: an object for each of its serialized fields, the single
	/// holder of each game component it names, and what every scene of the game shares.
	/// </summary>
	string Load(string className)
	{
		Type type = game.GetType(className);
		if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour)))
		{
			return "no component " + className;
		}
		SceneManager.LoadScene(className);
		named.Clear();
		holders.Clear();
		Engine.BeginScene();
		GameObject manager = Holder(typeof(ItemManager), "Manager").gameObject;
		manager.tag = "Manager";
		holders[typeof(ActionManager)] = Add(manager, typeof(ActionManager));
		Holder(typeof(SnapScrollRect), "Scroll View");
		Holder(typeof(SoundControl));
		Holder(typeof(BgmManager));
		Holder(typeof(SceneFader));
		loaded = (MonoBehaviour)Holder(type);
		foreach (Type singleton in Read(type).Singletons)
		{
			if (UnityEngine.Object.FindObjectOfType(singleton) == null)
			{
				Holder(singleton);
			}
		}
		List<Component> roots = new List<Component>();
		while (unfilled.Count > 0)
		{
			Component c = unfilled.Dequeue();
			roots.Add(c);
			Fill(c, false);
		}
		foreach (Component c in roots)
		{
			foreach (FieldInfo field in Read(c.GetType()).StartHidden)
			{
				(field.GetValue(c) as GameObject)?.SetActive(false);
			}
		}
		// The inventory is empty when a scene starts.
		foreach (GameObject slot in Slots((ItemManager)holders[typeof(ItemManager)]))
		{
			slot.SetActive(false);
		}
		Engine.EndScene();
		return null;
	}

	/// <summary>The scene's single object holding that component, made at the first need.</summary>
	Component Holder(Type type, string name = null)
	{
		if (!holders.TryGetValue(type, out Component holder))
		{
			holder = Add(MakeObject(name ?? type.Name), type);
			holders[type] = holder;
		}
		return holder;
	}

	Component Add(GameObject go, Type type)
	{
		Component c = go.GetComponent(type) ?? go.AddComponent(type);
		unfilled.Enqueue(c);
		return c;
	}

	/// <summary>An object of that name, carrying the UI components that the code looks up.</summary>
	GameObject MakeObject(string name)
	{
		if (named.TryGetValue(name, out GameObject go))
		{
			return go;
		}
		go = new GameObject(name);
		named[name] = go;
		go.AddComponent<RectTransform>().localPosition = new Vector3(100f * named.Count, 100f * named.Count, 0f);
		go.AddComponent<Image>();
		go.AddComponent<Text>();
		go.AddComponent<CanvasGroup>();
		go.AddComponent<CanvasScaler>();
		go.AddComponent<Animator>().enabled = false;
		Fill(go.AddComponent<SpriteAnimation>(), true);
		return go;
	}

	/// <summary>
	/// Sets every serialized field of a Unity type that holds nothing yet. A helper component of an
	/// object (own) points its component fields at its own object.
	/// </summary>
	void Fill(Component c, bool own)
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(c) == null)
				{
					object value = Value(field.Name, field.FieldType, own ? c.gameObject : null);
					if (value != null)
					{
						field.SetValue(c, value);
					}
				}
			}
		}
	}

	object Value(string name, Type type, GameObject own)
	{
		if (type.IsArray)
		{
			Type element = type.GetElementType();
			Array array = Array.CreateInstance(element, 3);
			for (int i = 0; i < 3 && !element.IsValueType; i++)
			{
				array.SetValue(Value(name + "[" + i + "]", element, own), i);
			}
			return array;
		}
		if (type == typeof(GameObject))
		{
			Type holder = game.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(MonoBehaviour)) && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
			return holder != null ? Holder(holder).gameObject : MakeObject(name);
		}
		if (type.IsSubclassOf(typeof(MonoBehaviour)) && type.Assembly == game && type != typeof(SpriteAnimation))
		{
			return Holder(type);
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = own ?? MakeObject(name);
			return go.GetComponent(type) ?? go.AddComponent(type);
		}
		if (type == typeof(Sprite))
		{
			return Resources.Load<Sprite>(name);
		}
		if (type == typeof(Font))
		{
			return Resources.Load<Font>(name);
		}
		return null;
	}

	sealed class Reading
	{
		public readonly List<FieldInfo> StartHidden = new List<FieldInfo>();
		public readonly HashSet<Type> Singletons = new HashSet<Type>();
	}

	static readonly Dictionary<Type, Reading> readings = new Dictionary<Type, Reading>();

	/// <summary>
	/// What the scene needs from a component's code, following its methods, coroutines and lambdas
	/// in order: the object fields that it shows (SetActive with anything but false) before it ever
	/// hides them, which start hidden in the game's scenes, and the game's singletons that it reads
	/// through Instance, which its scene holds.
	/// </summary>
	static Reading Read(Type type)
	{
		if (readings.TryGetValue(type, out Reading reading))
		{
			return reading;
		}
		reading = readings[type] = new Reading();
		Dictionary<FieldInfo, bool> shownFirst = new Dictionary<FieldInfo, bool>();
		HashSet<MethodBase> seen = new HashSet<MethodBase>();
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).OrderBy(m => m.MetadataToken))
		{
			Scan(m);
		}
		reading.StartHidden.AddRange(shownFirst.Where(p => p.Value).Select(p => p.Key));
		return reading;

		void Scan(MethodBase method)
		{
			byte[] il = method?.GetMethodBody()?.GetILAsByteArray();
			if (il == null || !seen.Add(method))
			{
				return;
			}
			FieldInfo target = null;
			OpCode previous = OpCodes.Nop;
			for (int i = 0; i < il.Length;)
			{
				OpCode op = il[i] == 0xFE ? opCodes[(ushort)(0xFE00 | il[i + 1])] : opCodes[il[i]];
				i += op.Size;
				int token = op.OperandType == OperandType.InlineNone ? 0 : BitConverter.ToInt32(il.Concat(new byte[4]).ToArray(), i);
				i += Operand(op.OperandType, token);
				if (op == OpCodes.Ldfld || op == OpCodes.Ldsfld)
				{
					FieldInfo f = method.Module.ResolveField(token);
					if (f.FieldType == typeof(GameObject))
					{
						target = f.DeclaringType.IsAssignableFrom(type) ? f : null;
					}
				}
				else if (op.Name.StartsWith("ldloc") || op.Name.StartsWith("ldelem"))
				{
					target = null;
				}
				else if (op == OpCodes.Call || op == OpCodes.Callvirt)
				{
					MethodBase callee = method.Module.ResolveMethod(token);
					if (callee.Name == "SetActive" && callee.DeclaringType == typeof(GameObject) && target != null && !shownFirst.ContainsKey(target))
					{
						shownFirst[target] = previous != OpCodes.Ldc_I4_0;
					}
					if (callee.Name == "get_Instance" && callee.DeclaringType.IsGenericType && callee.DeclaringType.GetGenericTypeDefinition() == typeof(SingletonMonoBehaviour<>))
					{
						reading.Singletons.Add(callee.DeclaringType.GetGenericArguments()[0]);
					}
					if (callee is MethodInfo mi && mi.ReturnType == typeof(GameObject) || callee.Name == "SetActive")
					{
						target = null;
					}
				}
				else if (op == OpCodes.Newobj)
				{
					Type made = method.Module.ResolveMethod(token).DeclaringType;
					Scan(made.DeclaringType == type ? made.GetMethod("MoveNext", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) : null);
				}
				else if (op == OpCodes.Ldftn)
				{
					Scan(method.Module.ResolveMethod(token));
				}
				previous = op;
			}
		}
	}

	static int Operand(OperandType type, int value)
	{
		switch (type)
		{
			case OperandType.InlineNone: return 0;
			case OperandType.ShortInlineBrTarget:
			case OperandType.ShortInlineI:
			case OperandType.ShortInlineVar: return 1;
			case OperandType.InlineVar: return 2;
			case OperandType.InlineI8:
			case OperandType.InlineR: return 8;
			case OperandType.InlineSwitch: return 4 + 4 * value;
			default: return 4;
		}
	}

	/// <summary>What a UI Button does: calls a public method of the loaded component, or of OBJECT.METHOD.</summary>
	string Tap(string what, string[] args)
	{
		int dot = what.LastIndexOf('.');
		string methodName = what.Substring(dot + 1);
		GameObject on = dot < 0 ? loaded.gameObject : Named(what.Substring(0, dot));
		if (on == null)
		{
			return "no object " + what.Substring(0, dot);
		}
		foreach (MonoBehaviour c in on.GetComponents<MonoBehaviour>().OrderBy(c => c != loaded))
		{
			MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method != null)
			{
				object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				object result = method.Invoke(c, values);
				return method.ReturnType == typeof(void) ? null : "return " + Convert.ToString(result, CultureInfo.InvariantCulture);
			}
		}
		return "no method " + methodName + " with " + args.Length + " arguments on " + on.name;
	}

	/// <summary>Drags the inventory slot holding the tag onto the named object and hands that to ActionManager.</summary>
	string Drop(string tag, string targetName)
	{
		ItemManager items = UnityEngine.Object.FindObjectOfType<ItemManager>();
		GameObject slot = Slots(items).FirstOrDefault(s => s.activeSelf && s.tag == tag);
		if (slot == null)
		{
			return "no slot holds " + tag;
		}
		GameObject target = Named(targetName) ?? new GameObject(targetName);
		items.GetComponent<ActionManager>().OnItemDrop(slot, target);
		return null;
	}

	/// <summary>An object that the scene was built with, hidden or not, else an active one of that name.</summary>
	GameObject Named(string name)
	{
		return named.TryGetValue(name, out GameObject go) ? go : GameObject.Find(name);
	}

	static GameObject[] Slots(ItemManager items)
	{
		return new[] { items.item1, items.item2, items.item3, items.item4, items.item5 };
	}

	/// <summary>Begins a drag on the object, drags it to the point and ends it.</summary>
	string Drag(string objectName, Vector2 to)
	{
		GameObject go = Named(objectName);
		if (go == null)
		{
			return "no object " + objectName;
		}
		PointerEventData data = new PointerEventData { position = to, pointerDrag = go };
		foreach (IBeginDragHandler handler in go.GetComponents<IBeginDragHandler>())
		{
			handler.OnBeginDrag(data);
		}
		foreach (IDragHandler handler in go.GetComponents<IDragHandler>())
		{
			handler.OnDrag(data);
		}
		foreach (IEndDragHandler handler in go.GetComponents<IEndDragHandler>())
		{
			handler.OnEndDrag(data);
		}
		return null;
	}
}
