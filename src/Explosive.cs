/*
 * Makes a projectile explode. Start schedules Detonate after detonateTime, and unless timed is
 * set, the first collision sets it off sooner. Detonate damages each EnemyCarHealth and Health
 * whose collider lies within radius, pushes their rigidbodies outward, spawns ExplosionPrefab if
 * one is set, and destroys the projectile.
 */
using UnityEngine;

public class Explosive : MonoBehaviour {
	public int damage;
	public int force;
	public float radius = 5f;
	public float detonateTime = 3f;
	public bool timed;	//..a timed grenade ignores collisions and detonates only after detonateTime
	public GameObject ExplosionPrefab;
	
	void Start () {
		Invoke("Detonate", detonateTime);
	}
	
	void OnCollisionEnter (Collision collision) {
		if(!timed)
			Detonate();
	}
	
	void Detonate () {
		foreach(Collider col in Physics.OverlapSphere(transform.position, radius)){
			if(col.GetComponent<EnemyCarHealth>())
				col.GetComponent<EnemyCarHealth>().ReduceHealth(damage);
			if(col.GetComponent<Health>())
				col.GetComponent<Health>().ReduceHealth(damage);
			if(col.rigidbody)
				col.rigidbody.AddExplosionForce(force, transform.position, radius);
		}
		if(ExplosionPrefab)
			GameObject.Instantiate(ExplosionPrefab, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
