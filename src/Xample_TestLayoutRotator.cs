/*
 * Spins the object about Y by rotation degrees per second.
 */
using UnityEngine;

public class Xample_TestLayoutRotator : MonoBehaviour
{
	public float rotation = 30f;
	
	private void Update()
	{
		transform.Rotate(0, rotation * Time.deltaTime, 0);
	}
}
