// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Objects live in Engine's world list in creation order.
// Transform keeps local position, scale and Euler angles; a parent's rotation does not turn its
// children's positions (the 2D scenes only spin leaf sprites).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }
		/// <summary>
		/// The original is cast to GameObject, so passing a component throws here; Unity clones the
		/// component's GameObject and returns the copy of the component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate((GameObject)original, position, rotation); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public override string name { get { return owner == null ? null : owner.name; } set { owner.name = value; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool sceneObject, kept;
		bool active = true;
		public string tag { get; set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform { owner = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable on the
		/// object's behaviours.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject Find(string name) { return Engine.Find(name); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (Has(r.type) == null)
					AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			// Awake runs even when the object is inactive, unlike Unity, which delays Awake until
			// the object becomes active.
			if (c is MonoBehaviour)
				Engine.Call((MonoBehaviour)c, "Awake");
			return c;
		}

		internal Component Has(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		/// <summary>
		/// Unity's answer, plus the stand-in for the unshipped scenes: a scene object that lacks
		/// the component is given one, as the scene would have carried it.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			var c = Has(typeof(T));
			if (c == null && sceneObject)
				c = AddComponent(typeof(T) == typeof(Renderer) ? typeof(MeshRenderer) : typeof(T) == typeof(Collider) ? typeof(BoxCollider) : typeof(T));
			return (T)c;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }
	}

	public class Transform : Component
	{
		Vector3 local, scale = new Vector3(1, 1, 1), euler;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return euler; } set { euler = value; } }
		public Quaternion localRotation { get { return Quaternion.Euler(euler); } set { euler = value.eulerAngles; } }
		public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set { local = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z)); }

		/// <summary>Keeps the world position and scale, as Unity's parent setter does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position, worldScale = lossyScale;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
				scale = value == null ? worldScale : Divide(worldScale, value.lossyScale);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only a direct child's exact name matches, while Unity also accepts a slash-separated
		/// path to deeper children.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
		/// <summary>
		/// The angles are added component by component, while Unity composes quaternions in local
		/// space, so the two agree only for turns about one axis.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) { euler = euler + eulerAngles; }
	}
}
