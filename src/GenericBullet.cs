using UnityEngine;

public class GenericBullet : MonoBehaviour {
	public RaycastHit target;	//..the hit it was sent to; none when the shot hit nothing
	public float lifeTime = 2f;
	Vector3 startPos;
	float range;
	
	void Start () {
		startPos = transform.position;
		if(target.transform)
			range = Vector3.Distance(startPos, target.point);
		Destroy(gameObject, lifeTime);
	}
	
	void Update () {
		if(range > 0 && Vector3.Distance(startPos, transform.position) >= range)
			Destroy(gameObject);	//..it has come as far as the hit
	}
}
