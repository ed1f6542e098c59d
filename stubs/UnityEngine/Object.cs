// Stand-in for the Unity engine's object model: objects, game objects with their components,
// the transform hierarchy and the script base classes. A destroyed object compares equal to null.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";

		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Clone(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.AwakeAll();
			if (original is Component)
			{
				return copy.components[source.components.IndexOf((Component)original)];
			}
			return copy;
		}

		private static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					copy.components.Add(component.CloneFor(copy));
				}
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float delay)
		{
			if (obj != null)
			{
				Engine.DestroyLater(obj, delay);
			}
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		internal bool activeSelf = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Transform trans = new Transform();
			trans.gameObject = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		/// <summary>
		/// True when this object and all its parents are active.
		/// </summary>
		public bool active
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public void SetActiveRecursively(bool value)
		{
			activeSelf = value;
			foreach (Transform child in transform.children)
			{
				child.gameObject.SetActiveRecursively(value);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		/// <summary>
		/// Matches the type's own name or the name of any type it derives from.
		/// </summary>
		public Component GetComponent(string type)
		{
			foreach (Component component in components)
			{
				for (System.Type t = component.GetType(); t != null; t = t.BaseType)
				{
					if (t.Name == type)
					{
						return component;
					}
				}
			}
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour)
				{
					Engine.Call((MonoBehaviour)component, methodName, value);
				}
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject obj in Engine.objects)
			{
				if (obj.name == name && obj.active)
				{
					return obj;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject obj in Engine.objects)
			{
				if (obj.tag == tag && obj.active)
				{
					found.Add(obj);
				}
			}
			return found.ToArray();
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			Engine.objects.Remove(this);
			foreach (Component component in components)
			{
				component.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			if (transform.parent != null)
			{
				transform.parent.children.Remove(transform);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public AudioSource audio
		{
			get { return gameObject.audio; }
		}

		public Animation animation
		{
			get { return gameObject.GetComponent<Animation>(); }
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CloneFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.OnCloned();
			return copy;
		}

		internal virtual void OnCloned()
		{
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		private Transform parentTrans;

		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTrans; }
			set
			{
				if (parentTrans != null)
				{
					parentTrans.children.Remove(this);
				}
				parentTrans = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Transform root
		{
			get { return parentTrans == null ? this : parentTrans.root; }
		}

		public Vector3 position
		{
			get { return parentTrans == null ? localPosition : parentTrans.position + localPosition; }
			set { localPosition = parentTrans == null ? value : value - parentTrans.position; }
		}

		public void Translate(float x, float y, float z)
		{
			localPosition = localPosition + new Vector3(x, y, z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		internal bool started;

		internal override void OnCloned()
		{
			awoken = false;
			started = false;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
