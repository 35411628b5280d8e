// Stand-in for the Unity engine's player loop, which does not run here: it holds the scene and calls
// the scripts' messages frame by frame, at 50 frames a second. The start and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Loop {
		//..an Invoke or a coroutine waiting for its time
		class Pending {
			public MonoBehaviour owner;
			public float due;
			public int frame;
			public IEnumerator routine;
			public string method;
		}
		
		public static readonly List<GameObject> scene = new List<GameObject>();
		static List<Pending> pending = new List<Pending>();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
		static int frame;
		static Action touch;
		
		//..the input of the next frame: scroll axis, mouse button down, key up, and a UI event (a touch on
		//..a button), which comes after Start, as the engine's event system gives it
		public static void Feed(float scroll = 0, int mouseButton = -1, KeyCode keyUp = KeyCode.None, Action touch = null) {
			Loop.touch = touch;
			Input.scroll = scroll;
			Input.mouseButton = mouseButton;
			Input.keyUp = keyUp;
		}
		
		public static void Run(float seconds) {
			for(int i = 0; i < Math.Round(seconds * 50); i++)
				Frame();
		}
		
		public static void Frame() {
			frame++;
			Time.time += Time.deltaTime;
			foreach(MonoBehaviour b in Behaviours())
				if(!b.started && b.gameObject.activeSelf) {
					b.started = true;
					Call(b, "Start");
				}
			touch?.Invoke();
			if(Time.timeScale > 0) {
				Send("FixedUpdate");
				Move();
			}
			Send("Update");
			foreach(Pending p in pending.ToArray())
				if(!p.owner)
					pending.Remove(p);
				else if(p.owner.gameObject.activeSelf && p.frame < frame && Time.time >= p.due) {
					pending.Remove(p);
					if(p.routine == null)
						Call(p.owner, p.method);
					else
						Step(p.owner, p.routine);
				}
			GUI.drawn.Clear();
			Send("OnGUI");
			foreach(var d in destroys.ToArray())
				if(d.due <= Time.time) {
					destroys.Remove(d);
					d.obj.destroyed = true;
					if(d.obj is GameObject g) {
						scene.Remove(g);
						g.components.ForEach(c => c.destroyed = true);
					}
				}
			Feed();
		}
		
		public static void Clear() {
			scene.Clear();
			pending.Clear();
			destroys.Clear();
			touching.Clear();
			GUI.drawn.Clear();
			frame = 0;
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.loadedLevelName = null;
			Feed();
		}
		
		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach(GameObject g in scene)
				if(g.activeSelf)
					foreach(Component c in g.components)
						if(c is MonoBehaviour b)
							behaviours.Add(b);
			return behaviours;
		}
		
		static void Send(string message) {
			foreach(MonoBehaviour b in Behaviours())
				if(b.started && b.gameObject.activeSelf)
					Call(b, message);
		}
		
		internal static object Call(Component c, string method, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
		}
		
		internal static void Awake(Component c) {
			if(c is MonoBehaviour && !c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
			}
		}
		
		internal static void Wait(MonoBehaviour owner, float seconds, IEnumerator routine, string method) {
			pending.Add(new Pending { owner = owner, due = Time.time + seconds, frame = frame, routine = routine, method = method });
		}
		
		//..WaitForSeconds in scaled time; anything else waits for the next frame
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if(routine.MoveNext())
				Wait(owner, routine.Current is WaitForSeconds w ? w.seconds : 0, routine, null);
		}
		
		//..bodies move by their velocity; spheres that start to touch, one with a body, collide
		static void Move() {
			foreach(GameObject g in scene)
				if(g.activeSelf && g.GetComponent<Rigidbody>())
					g.transform.position += g.GetComponent<Rigidbody>().velocity * Time.deltaTime;
			List<SphereCollider> spheres = Physics.Spheres();
			HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
			for(int i = 0; i < spheres.Count; i++)
				for(int j = i + 1; j < spheres.Count; j++) {
					SphereCollider a = spheres[i], b = spheres[j];
					if((a.rigidbody || b.rigidbody) && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius) {
						now.Add((a, b));
						if(!touching.Contains((a, b))) {
							Collide(a, b);
							Collide(b, a);
						}
					}
				}
			touching = now;
		}
		
		static void Collide(SphereCollider a, SphereCollider b) {
			foreach(Component c in a.gameObject.components.ToArray())
				if(c is MonoBehaviour)
					Call(c, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
		}
	}
}
