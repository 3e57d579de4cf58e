/*
 * Stand-in for Unity's 2D physics, animation, audio and rendering components. There is no solver,
 * no art and no sound: bodies move by their velocity, clips end at the next frame, and the host
 * says what touched what.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class Rigidbody2D : Component {
		[NonSerialized] public Vector2 velocity;
		[NonSerialized] internal Vector2 force;
		public bool isKinematic;
		public float gravityScale = 1;
		public float mass = 1;

		/* Pushes at the next physics step: force / mass over one fixed step. */
		public void AddForce(Vector2 f) { force += f; }

		internal void Step(float dt) {
			if(isKinematic) { force = Vector2.zero; return; }
			velocity += force / mass * dt + Physics2D.gravity * gravityScale * dt;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		/* Width and height around the object's position, for hit tests. */
		public Vector2 size = new Vector2(1, 1);
	}

	/* The 3D collider, named by a script's field only. */
	public class Collider : Behaviour { }

	public struct ContactPoint2D {
		public Vector2 point;
	}

	/* Built by the host to say that the receiver touched other. */
	public sealed class Collision2D {
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
		public Collision2D(GameObject other, params Vector2[] points) {
			gameObject = other;
			contacts = Array.ConvertAll(points.Length > 0 ? points : new Vector2[] { other.transform.position },
				p => new ContactPoint2D { point = p });
		}
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/* Only the zero-length ray is cast: the enabled collider under the point. */
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			foreach(Behaviour b in Host.behaviours.ToArray()) {
				Collider2D c = b as Collider2D;
				if(c == null || !c.live) continue;
				Vector2 d = origin - (Vector2)c.transform.position;
				Vector3 s = c.transform.lossyScale;
				if(Math.Abs(d.x) <= c.size.x * Math.Abs(s.x) / 2 && Math.Abs(d.y) <= c.size.y * Math.Abs(s.y) / 2)
					return new RaycastHit2D { collider = c };
			}
			return new RaycastHit2D();
		}
	}

	/* Legacy animation: with no art, every clip is blank and plays until the next frame. */
	public sealed class Animation : Behaviour {
		public bool playAutomatically = true;
		public string clip = "";
		[NonSerialized] public string lastPlayed;
		[NonSerialized] int playFrame = -1;

		public bool isPlaying { get { return playFrame == Time.frameCount && lastPlayed != null; } }
		public bool IsPlaying(string name) { return isPlaying && lastPlayed == name; }
		public bool Play() { return Play(clip); }
		public bool Play(string name) {
			lastPlayed = name;
			playFrame = Time.frameCount;
			return true;
		}
		public void Rewind() { }
	}

	public sealed class Animator : Behaviour {
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		[NonSerialized] public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public sealed class Sprite : Object { }

	public class Renderer : Component {
		public bool enabled = true;
	}
	public sealed class SpriteRenderer : Renderer { }

	public sealed class ParticleSystem : Component {
		public bool enableEmission = true;
	}
}
