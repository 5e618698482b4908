// Stand-in for the Unity engine (not the engine): objects, components, the MonoBehaviour life cycle
// and coroutines, run by the host one frame at a time through Engine. Only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b))
			{
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		internal virtual void OnDestroyed()
		{
		}

		public static void Destroy(Object obj)
		{
			if (Alive(obj))
			{
				obj.OnDestroyed();
				obj.destroyed = true;
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new RectTransform { gameObject = this, awoken = true };
			components.Add(transform);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active != value)
			{
				transform.ChangeHierarchy(() => active = value);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(need.m_Type0) == null)
				{
					AddComponent(need.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (!Engine.loading && activeInHierarchy)
			{
				component.Activated();
			}
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return transform.Tree().Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.ToArray()).Where(c => c).OfType<T>().ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}

		internal override void OnDestroyed()
		{
			transform.ChangeHierarchy(() => active = false);
			foreach (Transform child in transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach (Component component in components.ToArray())
			{
				component.destroyed = true;
			}
			transform.SetParent(null);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		bool live;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal virtual bool isEnabled { get { return true; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		internal void Activated()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Invoke(this, "Awake");
			}
			if (this && isEnabled && gameObject.activeInHierarchy)
			{
				Enable(true);
			}
		}

		internal virtual void Deactivated()
		{
			Enable(false);
		}

		/// <summary>OnEnable and OnDisable come in pairs: neither runs twice in a row.</summary>
		internal void Enable(bool value)
		{
			if (live != value)
			{
				live = value;
				Engine.Invoke(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal override void OnDestroyed()
		{
			if (gameObject.activeInHierarchy)
			{
				Deactivated();
			}
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			ChangeHierarchy(() =>
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = newParent;
				if (newParent != null)
				{
					newParent.children.Add(this);
				}
			});
		}

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform child in children.ToArray())
			{
				foreach (Transform t in child.Tree())
				{
					yield return t;
				}
			}
		}

		/// <summary>
		/// Makes a change, then tells every component below whose object became active or inactive.
		/// </summary>
		internal void ChangeHierarchy(Action change)
		{
			Transform[] tree = Tree().ToArray();
			bool[] before = tree.Select(t => t.gameObject.activeInHierarchy).ToArray();
			change();
			if (Engine.loading)
			{
				return;
			}
			for (int i = 0; i < tree.Length; i++)
			{
				if (tree[i].gameObject.activeInHierarchy != before[i])
				{
					foreach (Component component in tree[i].gameObject.components.ToArray())
					{
						if (component && before[i])
						{
							component.Deactivated();
						}
						else if (component)
						{
							component.Activated();
						}
					}
				}
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}

	public class Behaviour : Component
	{
		bool isOn = true;

		public bool enabled
		{
			get { return isOn; }
			set
			{
				if (isOn != value)
				{
					isOn = value;
					if (awoken && gameObject.activeInHierarchy)
					{
						Enable(value);
					}
				}
			}
		}

		internal override bool isEnabled { get { return isOn; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Invoke(this, methodName));
		}

		internal override void Deactivated()
		{
			base.Deactivated();
			Engine.routines.RemoveAll(r => r.owner == this);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			T instance = new T();
			Engine.Invoke(instance, "OnEnable");
			return instance;
		}
	}

	/// <summary>
	/// A running coroutine: each step runs to the next yield; null waits a frame, WaitForSeconds
	/// waits scaled time from when it was yielded, an AsyncOperation waits until it is done.
	/// </summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		float resumeTime;
		int yieldFrame;
		AsyncOperation operation;

		internal bool Ready
		{
			get { return Engine.frame > yieldFrame && (operation != null ? operation.isDone : Time.time >= resumeTime); }
		}

		internal void Step()
		{
			Engine.routines.Remove(this);
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			if (more && owner && owner.gameObject.activeInHierarchy)
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				operation = routine.Current as AsyncOperation;
				resumeTime = Time.time + (wait != null ? wait.seconds : 0);
				yieldFrame = Engine.frame;
				Engine.routines.Add(this);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		internal string sceneName;

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
