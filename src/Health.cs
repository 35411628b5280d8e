/*
 * Hit points that are lowered by damage; the object is destroyed once they reach zero or below.
 */
using UnityEngine;

public class Health : MonoBehaviour {
	public int health = 100;
	
	public void ReduceHealth(int damage){
		health -= damage;
		if(health <= 0)
			Destroy(gameObject);	//..the Spawner brings another
	}
}
