// Stand-in for the Unity engine's physics, which does not run here: spheres for colliders, bodies that
// move by their velocity, with only the members that the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
	}
	
	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}
	
	public struct RaycastHit {
		public Transform transform;
		public Vector3 point;
		public float distance;
		public Rigidbody rigidbody;
	}
	
	public class Collision {
		public GameObject gameObject;
	}
	
	public enum ForceMode {
		Force,
		Impulse
	}
	
	//..no gravity and no spin
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : 0.02f);
		}
		
		public void AddForceAtPosition(Vector3 force, Vector3 position) {
			AddForce(force);
		}
		
		//..pushes away from position, less with distance, none beyond radius
		public void AddExplosionForce(float explosionForce, Vector3 position, float radius) {
			Vector3 away = transform.position - position;
			AddForce(away.normalized * explosionForce * Mathf.Clamp(1 - away.magnitude / radius, 0, 1));
		}
	}
	
	public static class Physics {
		//..the nearest sphere on the ray; a ray that starts inside a sphere does not hit it
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			foreach(SphereCollider sphere in Spheres()) {
				Vector3 toCentre = sphere.transform.position - origin;
				float along = Vector3.Dot(toCentre, dir);
				float aside = Vector3.Dot(toCentre, toCentre) - along * along;
				float r2 = sphere.radius * sphere.radius;
				if(Vector3.Dot(toCentre, toCentre) <= r2 || aside > r2)
					continue;
				float distance = along - (float)Math.Sqrt(r2 - aside);
				if(distance < 0 || distance > maxDistance)
					continue;
				maxDistance = distance;
				hitInfo.transform = sphere.transform;
				hitInfo.point = origin + dir * distance;
				hitInfo.distance = distance;
				hitInfo.rigidbody = sphere.rigidbody;
			}
			return hitInfo.transform;
		}
		
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Spheres().FindAll(s => Vector3.Distance(s.transform.position, position) <= radius + s.radius).ToArray();
		}
		
		internal static List<SphereCollider> Spheres() {
			List<SphereCollider> spheres = new List<SphereCollider>();
			foreach(GameObject g in Loop.scene)
				if(g.activeSelf && g.GetComponent<SphereCollider>())
					spheres.Add(g.GetComponent<SphereCollider>());
			return spheres;
		}
	}
}
