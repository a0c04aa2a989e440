// Stand-in for the Unity engine (not Unity itself): plain 2D physics. Bodies fall and take forces,
// colliders are axis-aligned boxes, overlapping pairs get the trigger and collision messages, and
// a dynamic body is pushed out of a solid that has no dynamic body.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
		public float gravityScale = 1f;
		internal float mass = 1f;
		public bool isKinematic;
		public bool fixedAngle;
		public RigidbodyConstraints2D constraints;
		internal float angularVelocity;
		internal Vector2 force;
		internal float torque;

		/// <summary>Written through to the Transform.</summary>
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>Degrees about z, written through to the Transform.</summary>
		public float rotation
		{
			get { return transform.zAngle; }
			set { transform.zAngle = value; }
		}

		public void AddForce(Vector2 f) { force += f; }
		public void AddTorque(float t) { torque += t; }

		internal bool dynamic { get { return !isKinematic; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual Vector2 Size { get { return Vector2.zero; } }

		internal void Box(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.localScale;
			Vector2 half = new Vector2(Size.x * Math.Abs(s.x) / 2f, Size.y * Math.Abs(s.y) / 2f);
			Vector2 center = transform.position;
			min = center - half;
			max = center + half;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 Size { get { return size; } }
	}

	public class PolygonCollider2D : Collider2D
	{
		internal override Vector2 Size { get { return new Vector2(1f, 1f); } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public static class Physics2D
	{
		private static readonly Vector2 gravity = new Vector2(0f, -9.81f);

		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Forget() { touching.Clear(); }

		private static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Host.Objects())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is T t && (!(c is Behaviour b) || b.enabled))
						{
							list.Add(t);
						}
					}
				}
			}
			return list;
		}

		/// <summary>The first collider on the mask's layers that the segment meets.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			foreach (Collider2D c in Live<Collider2D>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				c.Box(out Vector2 min, out Vector2 max);
				float enter = 0f, exit = distance;
				if (Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit) && Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit))
				{
					return new RaycastHit2D { collider = c };
				}
			}
			return new RaycastHit2D();
		}

		private static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
		{
			if (Math.Abs(d) < 1E-06f)
			{
				return o >= min && o <= max;
			}
			float t1 = (min - o) / d, t2 = (max - o) / d;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D rb in Live<Rigidbody2D>())
			{
				if (rb.dynamic)
				{
					Vector2 v = rb.velocity + (gravity * rb.gravityScale + rb.force * (1f / rb.mass)) * dt;
					v = v * (1f / (1f + rb.drag * dt));
					if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
					if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
					rb.velocity = v;
					rb.position += v * dt;
					if (!rb.fixedAngle)
					{
						rb.angularVelocity += rb.torque * dt * Mathf.Rad2Deg / rb.mass;
						rb.rotation += rb.angularVelocity * dt;
					}
				}
				rb.force = Vector2.zero;
				rb.torque = 0f;
			}
			List<Collider2D> colliders = Live<Collider2D>();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rbB = b.GetComponent<Rigidbody2D>();
					if (ra == null && rbB == null || a.gameObject == b.gameObject)
					{
						continue;
					}
					a.Box(out Vector2 minA, out Vector2 maxA);
					b.Box(out Vector2 minB, out Vector2 maxB);
					float ox = Math.Min(maxA.x, maxB.x) - Math.Max(minA.x, minB.x);
					float oy = Math.Min(maxA.y, maxB.y) - Math.Max(minA.y, minB.y);
					if (ox <= 0f || oy <= 0f)
					{
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					bool dynA = ra != null && ra.dynamic, dynB = rbB != null && rbB.dynamic;
					if (!trigger && dynA != dynB)
					{
						PushOut(dynA ? ra : rbB, dynA ? minA + maxA : minB + maxB, dynA ? minB + maxB : minA + maxA, ox, oy);
					}
					bool stay = touching.Contains((a, b));
					now.Add((a, b));
					messages.Add(() => Tell(a, b, trigger, stay));
					messages.Add(() => Tell(b, a, trigger, stay));
				}
			}
			touching = now;
			messages.ForEach(m => m());
		}

		private static void PushOut(Rigidbody2D rb, Vector2 center2, Vector2 otherCenter2, float ox, float oy)
		{
			Vector2 v = rb.velocity;
			if (ox < oy)
			{
				rb.position += new Vector2(center2.x < otherCenter2.x ? -ox : ox, 0f);
				v.x = 0f;
			}
			else
			{
				rb.position += new Vector2(0f, center2.y < otherCenter2.y ? -oy : oy);
				v.y = 0f;
				v.x *= 0.8f;
				rb.angularVelocity *= 0.8f;
			}
			rb.velocity = v;
		}

		private static void Tell(Collider2D self, Collider2D other, bool trigger, bool stay)
		{
			if (!self.gameObject.activeInHierarchy)
			{
				return;
			}
			object arg = trigger ? (object)other : new Collision2D { collider = other };
			string message = (trigger ? "OnTrigger" : "OnCollision") + (stay ? "Stay2D" : "Enter2D");
			foreach (Component c in self.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					mb.Call(message, arg);
				}
			}
		}
	}
}
