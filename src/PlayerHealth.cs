using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	public int health = 100;
	
	public void ReduceHealth(int damage){
		health -= damage;
		if(health <= 0)
			ECDGlobalVariables.isGameover = true;	//..inputManagerScript shows the level-failed panel
	}
}
