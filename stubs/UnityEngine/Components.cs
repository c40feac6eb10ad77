// Stand-in for the Unity engine: the built-in components that the game's scripts use. Nothing is
// drawn or heard; animation keeps its parameters, physics is plain (colliders are spheres, the
// ground is the plane y = 0) and a NavMeshAgent walks straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object {}
	public class Sprite : Object {}
	public class AudioClip : Object {}
	public class AnimationClip : Object {}
	public class RuntimeAnimatorController : Object {}
	public class Collision {}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool value; return bools.TryGetValue(name, out value) && value; }
		// Float parameters only drive blending, which nothing here reads.
		public void SetFloat (string name, float value) {}
	}

	// Legacy animation: the clip last played is the current clip.
	public class Animation : Behaviour {
		public AnimationClip clip;

		public bool Play (string animation) {
			clip = new AnimationClip { name = animation };
			return true;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}

	public class Camera : Behaviour {
		const float screenWidth = 800f, screenHeight = 600f;
		public float farClipPlane = 1000f;
		public float depth;
		public float fieldOfView = 60f;

		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera camera = go.GetComponent<Camera>();
					if (camera && camera.enabled) return camera;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector3 position) {
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 local = new Vector3((position.x / screenWidth * 2f - 1f) * tan * screenWidth / screenHeight, (position.y / screenHeight * 2f - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class SphereCollider : Collider {}
	public class CapsuleCollider : Collider {}

	public struct WheelHit {
		public Vector3 point;
	}

	public class WheelCollider : Collider {
		public float suspensionDistance = 0.3f;

		/// <summary>Grounded while the wheel's lowest point is within suspensionDistance above y = 0.</summary>
		public bool GetGroundHit (out WheelHit hit) {
			Vector3 p = transform.position;
			hit = new WheelHit { point = new Vector3(p.x, 0f, p.z) };
			return p.y - radius <= suspensionDistance;
		}
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
		public bool isKinematic;
		internal Vector3 force, torque;

		public void AddForceAtPosition (Vector3 force, Vector3 position) {
			this.force = this.force + force;
			torque = torque + Vector3.Cross(position - transform.position, force);
		}

		/// <summary>The forces added since this frame's physics step began.</summary>
		public Vector3 GetAccumulatedForce () { return force; }
		public Vector3 GetAccumulatedTorque () { return torque; }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		/// <summary>The nearest enabled, active collider along the ray; one that the ray starts inside is passed over.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit { distance = maxDistance };
			Vector3 dir = direction.normalized;
			foreach (GameObject go in Host.Live()) {
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col == null || !col.enabled) continue;
					Vector3 toCenter = go.transform.TransformPoint(col.center) - origin;
					float along = Vector3.Dot(toCenter, dir);
					float miss = toCenter.magnitude * toCenter.magnitude - along * along;
					float r2 = col.radius * col.radius;
					if (toCenter.magnitude <= col.radius || miss > r2) continue;
					float distance = along - (float)Math.Sqrt(r2 - miss);
					if (distance < 0f || distance > hit.distance) continue;
					hit = new RaycastHit { distance = distance, point = origin + dir * distance, collider = col };
				}
			}
			return hit.collider != null;
		}
	}

	// A MonoBehaviour here only so that Host moves it each frame.
	public class NavMeshAgent : MonoBehaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 destination { get; private set; }
		bool hasPath;

		public bool SetDestination (Vector3 target) {
			destination = target;
			hasPath = true;
			return true;
		}

		void Update () {
			Vector3 way = destination - transform.position;
			float left = way.magnitude - stoppingDistance;
			if (hasPath && left > 0f) transform.position = transform.position + way.normalized * Math.Min(speed * Time.deltaTime, left);
		}
	}
}
