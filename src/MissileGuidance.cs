/*
 * Steers a missile toward a target at its launch speed once lockTarget is set. In each FixedUpdate
 * without a live target it searches the objects tagged with enemyTags. It then turns its heading
 * toward the target by turnSpeed times the frame time and resets the velocity along it.
 */
using UnityEngine;

public class MissileGuidance : MonoBehaviour {
	public GameObject target;
	public Transform owner;
	public string[] enemyTags;
	public bool lockTarget;
	public float lockDistance;
	public float turnSpeed = 5f;
	float speed;
	
	void Start () {
		speed = rigidbody.velocity.magnitude;	//..keeps the speed of the launch
	}
	
	void FixedUpdate () {
		if(!lockTarget)
			return;	//..flies straight along the launch direction
		if(!target)
			FindTarget();
		if(target){
			transform.forward = Vector3.Lerp(transform.forward, (target.transform.position - transform.position).normalized, turnSpeed * Time.deltaTime);
			rigidbody.velocity = transform.forward * speed;
		}
	}
	
	void FindTarget () {	//..the nearest enemy within lockDistance, never the owner
		// The bound starts at lockDistance and shrinks to each closer hit, so nothing farther than
		// lockDistance is taken, and a tie goes to the object found later.
		float nearest = lockDistance;
		foreach(string enemyTag in enemyTags)
			foreach(GameObject ob in GameObject.FindGameObjectsWithTag(enemyTag))
				if(ob.transform != owner && Vector3.Distance(transform.position, ob.transform.position) <= nearest){
					nearest = Vector3.Distance(transform.position, ob.transform.position);
					target = ob;	}
	}
}
