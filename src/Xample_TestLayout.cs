/*
 * Pushes the label text onto the required ScoreFlashLayout once, at start.
 */
using UnityEngine;
[RequireComponent(typeof(ScoreFlashLayout))]

public class Xample_TestLayout : MonoBehaviour {

	ScoreFlashLayout layout;
	public string label = "Label:";
	
	void Awake () {
		layout = GetComponent<ScoreFlashLayout>();
	}

	void Start () {
		layout.Push(label);
	}
}
