// Stand-in for the Unity engine, which does not run here: the scene's objects and components, with
// only the members that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objName;
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }
		
		//..false for null and for a destroyed object
		public static implicit operator bool(Object obj) {
			return (object)obj != null && !obj.destroyed;
		}
		
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, and any other object throws on the cast. The
			// copy is always active and its children are not copied, unlike Unity, which also
			// clones from a component, keeps the original's active state and copies the whole
			// hierarchy.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component c in source.components)
				if(!(c is Transform))
					copy.Attach(c.Copy());
			return copy;
		}
		
		//..the object leaves the scene at the end of the frame, or t seconds later
		public static void Destroy(Object obj, float t = 0) {
			Loop.destroys.Add((obj, Time.time + t));
		}
	}
	
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		
		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Loop.scene.Add(this);
		}
		
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		
		public void SetActive(bool value) {
			bool wake = value && !active;
			active = value;
			if(wake)
				foreach(Component c in components.ToArray())
					Loop.Awake(c);
		}
		
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
		
		Component AddComponent(Type type) {
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(!components.Exists(c => required.type.IsInstanceOfType(c)))
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			foreach(FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))	//..as the serializer gives them
				if(f.GetValue(component) == null && f.FieldType == typeof(string))
					f.SetValue(component, "");
				else if(f.GetValue(component) == null && f.FieldType.IsArray)
					f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			return Attach(component);
		}
		
		internal Component Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if(active)
				Loop.Awake(component);
			return component;
		}
		
		public T GetComponent<T>() where T : Component {
			foreach(Component c in components)
				if(c is T)
					return (T)c;
			return null;
		}
		
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// Only the object's own flag is checked, so a child of an inactive parent is found,
			// and an undefined tag gives an empty array; Unity returns only objects active in the
			// hierarchy and throws for an undefined tag.
			return Loop.scene.FindAll(g => g.active && g.tag == tag).ToArray();
		}
	}
	
	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		
		internal Component Copy() {
			Component copy = (Component)MemberwiseClone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}
	
	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) {
			Loop.Wait(this, time, null, methodName);
		}
		
		//..runs to its first yield now, the rest in later frames
		public void StartCoroutine(string methodName) {
			Loop.Step(this, (IEnumerator)Loop.Call(this, methodName));
		}
		
		public static void print(object message) {
			Debug.Log(message);
		}
	}
	
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type type) {
			this.type = type;
		}
	}
	
	//..keeps its pose relative to the parent, so children follow it (scale does not pass on)
	public class Transform : Component {
		Transform parentTransform;
		Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		
		public Vector3 position {
			get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}
		
		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}
		
		//..setting it keeps the pose in the world
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}
		
		public Transform root { get { return parentTransform ? parentTransform.root : this; } }
		
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}
		
		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}
		
		//..about the local axes
		public void Rotate(Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
		
		public void Rotate(float x, float y, float z) {
			Rotate(new Vector3(x, y, z));
		}
	}
}
