using UnityEngine;

public class EnemyCarHealth : MonoBehaviour {
	public int health = 100;
	
	public void ReduceHealth(int damage){
		health -= damage;
		if(health <= 0)
			ECDGlobalVariables.isLevelComplate = true;	//..inputManagerScript shows the level-complete panel
	}
}
