// Stand-in for the Unity engine, which does not run here: camera, screen, sound, GUI, input, scenes and
// the UI images and texts, with only the members that the game's scripts use. Nothing is drawn or
// heard: what the scripts ask for is kept to be read.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
		
		public static void DrawLine(Vector3 start, Vector3 end) {
		}
	}
	
	//..a fixed landscape screen
	public static class Screen {
		public const int width = 1280, height = 720;
	}
	
	public class Camera : Component {
		public float fieldOfView = 60;
		
		public static Camera main {
			get {
				foreach(GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
					if(g.GetComponent<Camera>())
						return g.GetComponent<Camera>();
				return null;
			}
		}
		
		//..perspective: pixels from the bottom left, z the depth in metres
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2 / (float)Math.Tan(fieldOfView * Math.PI / 360) / p.z;
			return new Vector3(Screen.width / 2 + p.x * scale, Screen.height / 2 + p.y * scale, p.z);
		}
	}
	
	//..scenes are not written: the name of the last one asked for is kept
	public static class Application {
		public static string loadedLevelName { get; internal set; }
		
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Debug.Log("LoadLevel: " + name);
		}
	}
	
	public static class AudioListener {
		public static float volume = 1;
	}
	
	public class AudioClip : Object {
	}
	
	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		
		public void Play() {
			isPlaying = true;
		}
		
		public void Stop() {
			isPlaying = false;
		}
		
		public void PlayOneShot(AudioClip clip) {
			Debug.Log("Sound: " + clip.name);
		}
	}
	
	public class Texture2D : Object {
		public int width, height;
		
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}
	
	//..what OnGUI drew in the last frame
	public static class GUI {
		public static readonly List<(Rect position, string content)> drawn = new List<(Rect, string)>();
		
		public static void DrawTexture(Rect position, Texture2D image) {
			drawn.Add((position, image.name));
		}
		
		public static void Label(Rect position, string text) {
			drawn.Add((position, text));
		}
	}
	
	public enum KeyCode {
		None,
		Escape
	}
	
	//..the input of this frame, fed by Loop.Feed
	public static class Input {
		internal static float scroll;
		internal static int mouseButton = -1;
		internal static KeyCode keyUp;
		
		public static float GetAxis(string axisName) {
			return axisName == "Mouse ScrollWheel" ? scroll : 0;
		}
		
		public static bool GetMouseButtonDown(int button) {
			return button == mouseButton;
		}
		
		public static bool GetKeyUp(KeyCode key) {
			return key == keyUp;
		}
	}
	
	public class WaitForSeconds {
		internal float seconds;
		
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public float alpha = 1;
		
		//..nothing is drawn, so the alpha takes its target at once
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			this.alpha = alpha;
		}
	}
	
	public class Text : MonoBehaviour {
		public string text;
	}
}
