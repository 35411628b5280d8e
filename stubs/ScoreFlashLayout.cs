// Stand-in for a third-party layout component that no registry serves: Push(text) shows the text at
// its object's place on the screen, each message under the one before.
using System.Collections.Generic;
using UnityEngine;

public class ScoreFlashLayout : MonoBehaviour {
	List<string> messages = new List<string>();
	
	public void Push(string text){
		messages.Add(text);
	}
	
	void OnGUI () {
		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
		for(int i = 0; i < messages.Count; i++)
			GUI.Label(new Rect(screenPos.x, Screen.height - screenPos.y + i * 20, 200, 20), messages[i]);
	}
}
