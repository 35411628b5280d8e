/*
 * Scrolling the mouse wheel cycles through the weapons array. Only the selected object stays
 * active, and the main camera's field of view resets to the value read at start.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {
	
	public GameObject[] weapons;
	int index;
	Camera cam;
	float camFOV = 60f;
	
	void Start () {
		index = 0;
		cam = Camera.main;
		camFOV = cam.fieldOfView;
	}
	
	void Update () {	
		if(Input.GetAxis("Mouse ScrollWheel") < 0){
			// Scrolling down from the last slot wraps to 0; for example, index 2 becomes 0 with 3
			// weapons.
			index = (index+1) % weapons.Length;
			activation(index);
			cam.fieldOfView = camFOV;
		}
		if(Input.GetAxis("Mouse ScrollWheel") > 0){
			// Scrolling up from index 0 wraps to the last weapon, so 0 becomes 2 with 3 weapons.
			if(index != 0)
				index = (index-1) % weapons.Length;
			else
				index = weapons.Length-1;
			activation(index);
			cam.fieldOfView = camFOV;
		}
	}
	
	void activation(int pos){
		for(int i = 0; i<weapons.Length; i++){
			if(i != pos)
				weapons[i].SetActive(false);
			else
				weapons[i].SetActive(true);
		}
	}
	
	public int GetIndex(){
		return index;
	}
}
