/*
 * Each physics step counts the scene objects that carry the prefab's tag. While that count is
 * below maxAmount and a random delay has passed, it spawns one copy within maxRadius on the
 * horizontal plane, optionally scales it, and parents it to this spawner.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public GameObject prefab;
	public int maxAmount;
	public float maxInterval;
	public float maxRadius;
	public int maxScale = 1;
	float lastSpawnTime;	float tempInterval;
	public int count;
	
	void FixedUpdate () {
		if(prefab){
			// Counts every object with this tag in the scene, not only this spawner's children.
			count = GameObject.FindGameObjectsWithTag(prefab.tag).Length;
			if(count < maxAmount && Time.time > lastSpawnTime + tempInterval)
				RandomSpawn();
		}
	}
	
	void RandomSpawn(){
		lastSpawnTime = Time.time;
		// The float overload is used, so the next delay falls between 1 and maxInterval seconds.
		tempInterval = Random.Range(1, maxInterval);
		Vector3 pos = transform.position + new Vector3(Random.Range(-maxRadius, maxRadius), 0, Random.Range(-maxRadius, maxRadius));
		GameObject ob = (GameObject) GameObject.Instantiate(prefab, pos, prefab.transform.localRotation);	//..random spawn
		if(maxScale>1){
			float scale = Random.Range(1f, maxScale);	//..random scale
			ob.transform.localScale = new Vector3(scale, scale, scale);	}
		ob.transform.parent = transform;
	}
}
