using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour {
	public enum WeaponType {
		Pistol,
		Rifle,
		Shotgun,
		GatlingGun,
		GrenadeLauncher,
		MissileLauncher
	}
	public enum AmmoType {
		Raycast,
		Projectile
	}
	public WeaponType weaponType;
	public AmmoType ammoType;
	
	public GameObject BulletPrefab;
	public GameObject BulletSpawnPoint;
	public GameObject MuzzleFlashPrefab;
	
	public GameObject MovableModel;
	public GameObject Head;
	public float disperse;
	public float errorLimit = 0.5f;
	
	public Texture2D crosshairTexture;
	public Texture2D lockedTexture;
	
	public int Damage = 50;
	public int Force = 10;
	public int launchForce = 50;
	
	public float recoilSpeed = 1f;
	float initRecoilSpeed = 0.2f;
	public float recoilVertical = 0.1f;
	
	public float sliderDis = 0.2f;
	public float sliderSpeed = 1f;
	Vector3 reloadOffset;
	Vector3 reloadOffsetWorld;
	Vector3 newPos;
	Vector3 newDir;
	Vector3 newDirCam;
	Vector3 newPosMovable;
	float initSliderSpeed = 0.49f;
	
	public float sliderTorque;
	float currentTorque;
	float refVel;
	RaycastHit hit;
	GameObject flash;
	AudioSource audioSource;
	public AudioClip[] ShootingSounds;
	
	int bulletsIn1Shot = 1;
	
	float FireTimeStamp;
	public float FireRate = 0.05f;
	bool automatic;
	
	public bool recoil = true;
	public bool zoomable;
	
	float initFOV = 60f;
	
	public bool lockTarget;
	public float lockDistance = 400f;
	public string[] enemyTags;
	GameObject target;
	Vector3 lockGuiNoise = Vector3.zero;
	RaycastHit[] targets = new RaycastHit[10];
	
	public bool FireUP = false;

	public void OnTouchStartFire(){
		if(ECDGlobalVariables.User_Bullets >=1){ 		

			FireUP = true;}
		}
	public void OnTouchEndFire(){
		FireUP = false;}
	
	void Start () {
		FireUP = false;
		if (weaponType == WeaponType.Shotgun)
			bulletsIn1Shot = 10;
		else
			bulletsIn1Shot = 1;
		audioSource = gameObject.AddComponent<AudioSource>();
		initFOV = Camera.main.fieldOfView;
		
		if(weaponType == WeaponType.Rifle || weaponType == WeaponType.GatlingGun)
			automatic = true;	//..automatic weapons cast bullets continously
		StartCoroutine("Noises");
	}
	
	void Update () {

		if(ECDGlobalVariables.User_Bullets <= 0){

						OnTouchEndFire();}
		
		if (FireUP) {
			Fire();
		}
		else
		{	disperse = 0;	}		
		
		if(lockTarget)
			LocateTarget();
		
		if(recoil)
			RecoilRecovery();	//..only arms affected and NOT the crosshair
		
		if(sliderDis > 0 && MovableModel){	//..this is the recoil of the a movable slider
			Vector3 initPosMovable = MovableModel.transform.parent.position;
			if(initSliderSpeed < sliderSpeed){
				reloadOffsetWorld = transform.TransformDirection(reloadOffset);
				newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
				MovableModel.transform.position = Vector3.Lerp(newPosMovable, initPosMovable, initSliderSpeed/sliderSpeed);
				initSliderSpeed += Time.deltaTime;
			}
		}
		if(currentTorque > 0 && MovableModel){	//..this is the recoil torque of the a movable slider
			MovableModel.transform.Rotate(new Vector3(0, 0, currentTorque));
			currentTorque = Mathf.SmoothDamp(currentTorque, 0, ref refVel, 0.5f);
		}
	}
	
	public void Fire () {
		if(ECDGlobalVariables.User_Bullets >=1 && Time.time > FireTimeStamp) {
			ECDGlobalVariables.User_Bullets --;
			FireTimeStamp = Time.time + FireRate;
			if(weaponType == WeaponType.Shotgun)
				disperse = errorLimit;
			
			Vector3 Location;
			Quaternion Rotation;
			if(BulletSpawnPoint)
			{	Rotation = BulletSpawnPoint.transform.rotation;
				Location = BulletSpawnPoint.transform.position;	}
			else
			{
				Location = transform.position;
				Rotation = transform.rotation;
			}

			int hitIndex = 0;
			if (ammoType == AmmoType.Raycast)
			for (int i = 0; i < bulletsIn1Shot; i++) {
				Vector3 bulletSpray = new Vector3(Random.Range(-disperse, disperse), Random.Range(-disperse, disperse), Random.Range(-disperse, disperse))/100;
				Vector3 bulletDirection = (Head.transform.forward + bulletSpray);
				if (Physics.Raycast(Head.transform.position, bulletDirection, out hit)) {
					Debug.Log ("Bullet has hit : " + hit.transform.name + " at " + hit.distance + "m");
					Debug.DrawLine(transform.position, hit.point);
					
					if(weaponType == WeaponType.Shotgun){	//..this is for the shotgun. avoid allocating too much garbage
						targets[hitIndex] = hit;
						hitIndex++;
					}
					
					if(hit.transform.gameObject.tag == "AI"){
						//detect Enemy Car and call the script
						if(hit.transform.GetComponent<EnemyCarHealth>()) {
							hit.transform.GetComponent<EnemyCarHealth>().ReduceHealth(Damage);
						}
					}
					else if(hit.transform.gameObject.tag == "AIG"){
						if(hit.transform.GetComponent<EnemyCarHealth>()) {
							hit.transform.GetComponent<EnemyCarHealth>().ReduceHealth(Damage);
						}
					}
					
					if(hit.transform.gameObject.tag == "Traffic"){
						if(hit.transform.GetComponent<Health>()) {
							hit.transform.GetComponent<Health>().ReduceHealth(Damage);
						}
					}
					
					if (hit.rigidbody)
					{	//..if an object - like a wall or anyobject - is hit
						Vector3 forceVector = new Vector3(Force * transform.forward.x, Force * transform.forward.y, Force*transform.forward.z);
						hit.rigidbody.AddForceAtPosition(forceVector, hit.point);	//..add aforce where it has been hit
					}
					
					if(BulletPrefab){//..spawn a bullet if there is one
						GameObject bulletObject = (GameObject) GameObject.Instantiate(BulletPrefab, Location, Rotation);
						bulletObject.GetComponent<GenericBullet>().target = hit;
						bulletObject.transform.rigidbody.AddForce(bulletObject.transform.forward * 500, ForceMode.Impulse);	//..if it has actual rigidbody then it has realtime movement as well
					}
				}	else {
					Debug.Log ("Bullet has hit : Nothing");
					if(BulletPrefab){
					GameObject bulletObject = (GameObject) GameObject.Instantiate(BulletPrefab, Location, Rotation);
					bulletObject.transform.rigidbody.AddForce(bulletObject.transform.forward * 500, ForceMode.Impulse);	//..if it has actual rigidbody then it has realtime movement as well
					}

				}
			}

			if(ammoType == AmmoType.Projectile)
			{	
					if(BulletPrefab){
						GameObject bulletObject = (GameObject) GameObject.Instantiate(BulletPrefab, Location, Rotation);
						bulletObject.transform.rigidbody.AddForce(bulletObject.transform.forward * launchForce, ForceMode.Impulse);	//..if it has actual rigidbody then it has realtime movement as well

						if(bulletObject.GetComponent<Explosive>()){
							Explosive exScript = bulletObject.GetComponent<Explosive>();
							exScript.damage = Damage;
							exScript.force = Force;	}			//..the force and damage on the explosive before impact

						if(bulletObject.GetComponent<MissileGuidance>()){	//..give the missile the target
							MissileGuidance mgScript = bulletObject.GetComponent<MissileGuidance>();
							mgScript.target = target;
							mgScript.owner = transform;
							mgScript.enemyTags = enemyTags;
							mgScript.lockTarget = lockTarget;
							mgScript.lockDistance = lockDistance;
						}
					}
			}
			
			if(MuzzleFlashPrefab){	//..Muzzle Flash effect
				flash = (GameObject) GameObject.Instantiate(MuzzleFlashPrefab, Location, Rotation);	
				flash.transform.parent = transform;	}		//..so that the flash moves with the gameobject
			
			MovableEffect();	//..animated weapon part will move - optionally
			
			if(automatic){
				disperse += Time.deltaTime * 25;
				disperse = Mathf.Clamp(disperse, 0, errorLimit);	}

			if(recoil){
				initRecoilSpeed = 0.2f;
				newDirCam = Head.transform.forward+new Vector3(0, recoilVertical/2, 0);	}	//..new position affected by recoil - the line is then LERPED over time

			if(ShootingSounds.Length > 0)	//..sound
				audioSource.PlayOneShot(ShootingSounds[Random.Range(0, ShootingSounds.Length)]);
		}
	}


	//..coroutine to refresh naise state
	IEnumerator Noises(){
		//..only do if aiming at the target
		if(target)
			lockGuiNoise = new Vector3(Random.Range(0, 4), Random.Range(0, 2), Random.Range(0, 2));
		yield return new WaitForSeconds(Random.Range(0, 3)*0.1f);
		StartCoroutine("Noises");
	}
	
	void OnGUI () {
		if(target && lockedTexture){
			if(Vector3.Dot(transform.forward, target.transform.position - transform.position) > 0){
				Vector3 screenPos = Camera.main.WorldToScreenPoint(target.transform.position);
				Rect GUI_Screen = new Rect(0, 0, Screen.width, Screen.height);
				if(GUI_Screen.Contains(screenPos)){	//..if target is in camera frame
					float dist = Vector3.Distance(transform.position, target.transform.position);
					if(dist > lockDistance)
						dist = lockDistance;
					float lockTextureScale = ((lockDistance-dist)/(lockDistance*2))*0.9f+0.1f;
					screenPos += lockGuiNoise;
					GUI.DrawTexture(new Rect(screenPos.x-(lockedTexture.width*lockTextureScale/2), Screen.height-screenPos.y-(lockedTexture.height*lockTextureScale/2), lockedTexture.width*lockTextureScale, lockedTexture.height*lockTextureScale), lockedTexture);	}
				else
					target = null;
			}
			else
				target = null;
		}
	}
	
	void LocateTarget(){
		if(!target)	//..if not tracking a target, enable mouse raycast and mouse function
			if(Physics.Raycast(Head.transform.position, Head.transform.forward, out hit, lockDistance))
				foreach(string enemyTag in enemyTags)
					if(hit.transform.tag == enemyTag){
						target = hit.transform.gameObject;	//..this will need to be updated everytime a new target locked on
						Debug.Log("Target Name: "+target.name);
						break;	}
		
		//..right-click button onk Mouse, locks/unlocks a target - resets onto "nothing", if right-clicked on
		if(Input.GetMouseButtonDown(1))
			target = null;	
	}
	
	void MovableEffect(){
		if(MovableModel){
			if(sliderDis>0)	{//..tell the slider to recoil, when called
				initSliderSpeed = 0.2f;	//..start LERP over time
				reloadOffset = new Vector3(0, 0, -sliderDis);
				reloadOffsetWorld = transform.TransformDirection(reloadOffset);	//..vectors are mesh-object centric; convert to global axis
				newPosMovable = MovableModel.transform.position + reloadOffsetWorld;	}
			if(sliderTorque>0)	//..tell the slider to revolve, when called
				currentTorque = sliderTorque;	}			
	}
	
	void RecoilRecovery(){
		Vector3 initDirCam = transform.root.forward;	//..initial position which was aimed at the ennemy
		if(initRecoilSpeed < recoilSpeed){
			newDirCam = Head.transform.forward+new Vector3(0, recoilVertical/2, 0);	//..get new position because head moves over time
			Head.transform.forward = Vector3.Lerp(newDirCam, initDirCam, initRecoilSpeed/recoilSpeed);	//..LERP over time
			initRecoilSpeed += Time.deltaTime;	}
	}
}
