// Stand-in for the Unity engine (UnityEngine): the components the scripts use; no rendering or sound, only their state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1, mass = 1;
		public bool isKinematic;
		internal bool asleep;

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { transform.eulerAngles = new Vector3(0, 0, value); }
		}

		/// <summary>
		/// A sleeping body stays asleep until WakeUp is called, and no body is ever put to sleep on
		/// its own; Unity sleeps and wakes bodies by itself.
		/// </summary>
		public void Sleep() { asleep = true; }
		public void WakeUp() { asleep = false; }
		public bool IsAwake() { return !asleep; }
		public bool IsSleeping() { return asleep; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public Vector2 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor, connectedAnchor;
		public bool autoConfigureConnectedAnchor;
	}

	public class SpringJoint2D : AnchoredJoint2D
	{
		public float distance = 1, frequency = 1, dampingRatio;
		public bool autoConfigureDistance = true;
	}

	public class DistanceJoint2D : AnchoredJoint2D
	{
		public float distance = 1;
		public bool autoConfigureDistance = true, maxDistanceOnly;
	}

	// Plain 2D physics: gravity and velocity for awake dynamic bodies, joints held within their distance, and box contacts.
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step(float dt)
		{
			Dictionary<Rigidbody2D, Vector2> start = new Dictionary<Rigidbody2D, Vector2>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (body.isKinematic || body.asleep) continue;
				start[body] = body.transform.position;
				body.velocity += gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
				if (body.angularVelocity != 0) body.rotation += body.angularVelocity * dt;
			}
			AnchoredJoint2D[] joints = Object.FindObjectsOfType<AnchoredJoint2D>();
			for (int pass = 0; pass < 4; pass++)
				foreach (AnchoredJoint2D joint in joints)
					if (joint.enabled && joint.connectedBody) Constrain(joint);
			// A body that a joint pulled moves on with the speed it was pulled at.
			foreach (KeyValuePair<Rigidbody2D, Vector2> pair in start)
				pair.Key.velocity = ((Vector2)pair.Key.transform.position - pair.Value) / dt;
			Collide();
		}

		static void Constrain(AnchoredJoint2D joint)
		{
			float distance = joint is SpringJoint2D ? ((SpringJoint2D)joint).distance : ((DistanceJoint2D)joint).distance;
			Rigidbody2D body = joint.GetComponent<Rigidbody2D>(), other = joint.connectedBody;
			Vector2 a = joint.transform.TransformPoint(joint.anchor), b = other.transform.TransformPoint(joint.connectedAnchor);
			float gap = Vector2.Distance(a, b) - distance;
			// Both joint types act as rope limits here: they only pull when the anchors are
			// farther apart than distance and never push. A spring's frequency and damping, and
			// each body's mass, are ignored. Unity's distance joint keeps the exact distance
			// unless maxDistanceOnly is set, and its spring joint oscillates.
			if (gap <= 0) return;
			Vector2 pull = (b - a).normalized * gap;
			bool first = body != null && !body.isKinematic, second = !other.isKinematic;
			if (first && second) pull *= 0.5f;
			if (first) body.transform.position += (Vector3)pull;
			if (second) other.transform.position -= (Vector3)pull;
		}

		static void Collide()
		{
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
				if (box.enabled) boxes.Add(box);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					Rigidbody2D ba = a.attachedRigidbody, bb = b.attachedRigidbody;
					// Overlapping boxes are only reported and never pushed apart, isTrigger is
					// ignored, and no exit or stay message is sent, unlike Unity.
					if ((ba == null && bb == null) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					Vector2 va = ba != null ? ba.velocity : Vector2.zero, vb = bb != null ? bb.velocity : Vector2.zero;
					a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b, rigidbody = bb, relativeVelocity = vb - va });
					b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a, rigidbody = ba, relativeVelocity = va - vb });
				}
			contacts = now;
		}

		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			Vector2 ca = a.transform.TransformPoint(a.offset), cb = b.transform.TransformPoint(b.offset);
			Vector2 sa = Vector3.Scale(a.size, a.transform.lossyScale), sb = Vector3.Scale(b.size, b.transform.lossyScale);
			return Mathf.Abs(ca.x - cb.x) * 2 < Mathf.Abs(sa.x) + Mathf.Abs(sb.x) && Mathf.Abs(ca.y - cb.y) * 2 < Mathf.Abs(sa.y) + Mathf.Abs(sb.y);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
