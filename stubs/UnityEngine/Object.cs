// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour). Unity cannot run on this machine; this keeps Unity's null and bool
// semantics for destroyed objects, the active state with OnEnable/OnDisable, coroutines and
// Invoke, and hands every lifecycle call to Engine, which runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Only the name comes back here; Unity's ToString adds the type in brackets after the
		/// name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				Engine.DestroyGameObject(go);
			}
			else if (obj is Component c)
			{
				Engine.DestroyComponent(c);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components)
				.FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		bool active = true;
		Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any string is taken here, and FindGameObjectWithTag gives null for a tag nobody carries;
		/// Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag { get; set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed; }
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed)
			{
				return;
			}
			active = value;
			Engine.Report(value ? "show " + name : "hide " + name);
			if (value)
			{
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				{
					Engine.Wake(b);
				}
			}
			else
			{
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				{
					b.StopAllCoroutines();
					if (b.awake && b.enabled)
					{
						Engine.Call(b, "OnDisable");
					}
				}
			}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>The stand-in has no hierarchy: an object's children are only itself.</summary>
		public T GetComponentInChildren<T>()
		{
			return GetComponent<T>();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.m_Type0) == null)
				{
					AddComponent(required.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is RectTransform rect && !(ownTransform is RectTransform))
			{
				// A RectTransform takes the place of the plain Transform, as in Unity.
				rect.localPosition = ownTransform.localPosition;
				components.Remove(ownTransform);
				ownTransform.destroyed = true;
				ownTransform = rect;
			}
			Attach(c);
			if (c is MonoBehaviour b && !Engine.Loading)
			{
				Engine.Wake(b);
			}
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public static GameObject Find(string name)
		{
			// The whole name must match here; Unity also reads a name containing '/' as a path
			// through the hierarchy.
			return Engine.Live().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Live().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b == null)
				{
					Engine.Report(name + " " + GetType().Name + (value ? " on" : " off"));
				}
				else if (b.awake && gameObject.activeInHierarchy)
				{
					Engine.Call(b, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		/// <summary>The coroutine that calls this still runs on to its next yield, as in Unity.</summary>
		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// Only the one-type form exists here; Unity also has constructors taking a second and a
		/// third required type.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
	public sealed class SerializeField : Attribute
	{
	}
}
