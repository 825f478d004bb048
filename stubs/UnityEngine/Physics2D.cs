// Stand-in for Unity's 2D physics (UnityEngine Physics2D and its components), plain: colliders are
// their bounds, nothing rotates, dynamic bodies fall, rest on what they land on and send the
// collision and trigger messages. Not a rebuild of the engine's physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public float mass = 1;
		public bool isKinematic;
		internal Vector2? target;

		internal bool dynamic => !isKinematic;

		/// <summary>The body is moved there in the next physics step.</summary>
		public void MovePosition(Vector2 position) => target = position;

		public void AddForce(Vector2 force) => velocity += force / Mathf.Max(mass, 0.0001f) * EngineLoop.FrameTime;
	}

	public class Collider2D : Behaviour
	{
		static int count;
		internal readonly int id = ++count;
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
				return null;
			}
		}

		internal virtual Vector2 Size() => Vector2.zero;

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				// Bounds here are size times scale around the transform's position, with no offset
				// and no rotation; Unity gives the world box around the rotated, offset shape.
				return new Bounds(transform.position, new Vector3(Math.Abs(Size().x * scale.x), Math.Abs(Size().y * scale.y), 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size() => size;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 Size() => new Vector2(radius * 2, radius * 2);
	}

	public struct ContactPoint2D
	{
		public Vector2 point, normal;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
	}

	public class FixedJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public static class Physics2D
	{
		const float Gravity = -9.81f, Touch = 0.02f;
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() => Engine.objects.Where(g => g.inWorld && g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

		static float Overlap(float minA, float maxA, float minB, float maxB) => Math.Min(maxA, maxB) - Math.Max(minA, minB);

		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		/// <summary>The project's layer collision matrix: colliders on these layers don't meet.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) =>
			ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

		internal static void Clear()
		{
			contacts.Clear();
			ignoredLayers.Clear();
		}

		/// <summary>A collider as one step sees it.</summary>
		class Shape
		{
			internal Collider2D collider;
			internal Rigidbody2D body;
			internal bool dynamic;
			internal Bounds bounds;
		}

		/// <summary>Moves the bodies, pushes dynamic ones out of what they overlap and sends the messages
		/// of the contacts that began or ended.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in Engine.objects.Where(g => g.inWorld && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
			{
				if (body.target is Vector2 target)
				{
					body.transform.position = new Vector3(target.x, target.y, body.transform.position.z);
					body.target = null;
					continue;
				}
				if (body.dynamic) body.velocity = body.velocity + new Vector2(0, Gravity * body.gravityScale * dt);
				body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
			}
			List<Shape> shapes = Colliders().Select(c => new Shape { collider = c, body = c.attachedRigidbody, bounds = c.bounds })
				.OrderBy(s => s.bounds.min.y).ToList();
			foreach (Shape shape in shapes) shape.dynamic = shape.body != null && shape.body.dynamic;
			var pairs = new List<(Shape, Shape)>();
			for (int i = 0; i < shapes.Count; i++)
				for (int j = i + 1; j < shapes.Count; j++)
					if (Meet(shapes[i], shapes[j])) pairs.Add((shapes[i], shapes[j]));
			for (int pass = 0; pass < 4; pass++)
				foreach ((Shape a, Shape b) in pairs) Separate(a, b);
			var now = new HashSet<(Collider2D, Collider2D)>();
			var began = new List<(Collider2D, Collider2D)>();
			foreach ((Shape s1, Shape s2) in pairs)
			{
				(Shape a, Shape b) = s1.collider.id < s2.collider.id ? (s1, s2) : (s2, s1);
				if (!Touching(a, b)) continue;
				now.Add((a.collider, b.collider));
				if (!contacts.Contains((a.collider, b.collider))) began.Add((a.collider, b.collider));
			}
			List<(Collider2D, Collider2D)> ended = contacts.Where(p => !now.Contains(p)).ToList();
			contacts = now;
			foreach ((Collider2D a, Collider2D b) in began) Send(a, b, "Enter");
			foreach ((Collider2D a, Collider2D b) in ended) Send(a, b, "Exit");
		}

		/// <summary>Whether two colliders can touch at all: other bodies, layers that meet, a body on a trigger's
		/// side or a dynamic body on a solid pair's side.</summary>
		static bool Meet(Shape a, Shape b)
		{
			int layerA = a.collider.gameObject.layer, layerB = b.collider.gameObject.layer;
			if (a.body == b.body || ignoredLayers.Contains((Math.Min(layerA, layerB), Math.Max(layerA, layerB)))) return false;
			if (a.collider.isTrigger || b.collider.isTrigger) return a.body != null || b.body != null;
			return a.dynamic || b.dynamic;
		}

		static bool Touching(Shape a, Shape b)
		{
			float x = Overlap(a.bounds.min.x, a.bounds.max.x, b.bounds.min.x, b.bounds.max.x), y = Overlap(a.bounds.min.y, a.bounds.max.y, b.bounds.min.y, b.bounds.max.y);
			if (a.collider.isTrigger || b.collider.isTrigger) return x > 0 && y > 0;
			return x > -Touch && y > -Touch;
		}

		static void Separate(Shape a, Shape b)
		{
			if (a.collider.isTrigger || b.collider.isTrigger) return;
			Bounds A = a.bounds, B = b.bounds;
			float x = Overlap(A.min.x, A.max.x, B.min.x, B.max.x), y = Overlap(A.min.y, A.max.y, B.min.y, B.max.y);
			if (x <= 0 || y <= 0) return;
			bool vertical = y <= x;
			bool aFirst = vertical ? A.center.y >= B.center.y : A.center.x >= B.center.x;
			Vector2 axis = vertical ? new Vector2(0, 1) : new Vector2(1, 0);
			float depth = vertical ? y : x;
			if (a.dynamic && b.dynamic && vertical)
			{
				if (aFirst) Push(a, axis * depth);
				else Push(b, axis * depth);
			}
			else if (a.dynamic && b.dynamic)
			{
				Push(a, axis * (aFirst ? depth / 2 : -depth / 2));
				Push(b, axis * (aFirst ? -depth / 2 : depth / 2));
			}
			else if (a.dynamic) Push(a, axis * (aFirst ? depth : -depth));
			else Push(b, axis * (aFirst ? -depth : depth));
		}

		/// <summary>Moves the body out and stops its motion into the contact; resting on top stops it.</summary>
		static void Push(Shape shape, Vector2 move)
		{
			Rigidbody2D body = shape.body;
			body.transform.position = body.transform.position + (Vector3)move;
			shape.bounds.center = shape.bounds.center + (Vector3)move;
			Vector2 v = body.velocity;
			if (move.y > 0 && v.y < 0) v = Vector2.zero;
			if (move.y < 0 && v.y > 0) v.y = 0;
			if (move.x * v.x < 0) v.x = 0;
			body.velocity = v;
		}

		static void Send(Collider2D a, Collider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			// Solid contacts send only OnCollisionEnter2D here; Unity also sends OnCollisionStay2D
			// and OnCollisionExit2D, and OnTriggerStay2D for triggers.
			if (!trigger && phase == "Exit") return;
			foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
			{
				if (self.destroyed || other.destroyed) continue;
				if (trigger) self.gameObject.SendMessage("OnTrigger" + phase + "2D", other);
				else self.gameObject.SendMessage("OnCollisionEnter2D", Collide(self, other));
			}
		}

		static Collision2D Collide(Collider2D self, Collider2D other)
		{
			Bounds A = self.bounds, B = other.bounds;
			float x = Overlap(A.min.x, A.max.x, B.min.x, B.max.x), y = Overlap(A.min.y, A.max.y, B.min.y, B.max.y);
			Vector2 normal = y <= x ? new Vector2(0, A.center.y >= B.center.y ? 1 : -1) : new Vector2(A.center.x >= B.center.x ? 1 : -1, 0);
			var point = new Vector2((Math.Max(A.min.x, B.min.x) + Math.Min(A.max.x, B.max.x)) / 2, (Math.Max(A.min.y, B.min.y) + Math.Min(A.max.y, B.max.y)) / 2);
			return new Collision2D { gameObject = other.gameObject, rigidbody = other.attachedRigidbody, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } };
		}

		static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

		/// <summary>The first collider that the box meets moving along direction; a miss gives a zero point.</summary>
		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			// The angle is ignored here, unlike Unity, which casts the box rotated by it.
			RaycastHit2D hit = default;
			float nearest = float.PositiveInfinity;
			foreach (Collider2D c in Colliders().Where(c => InMask(c, layerMask)))
			{
				Bounds b = c.bounds;
				float enter = 0, exit = distance;
				if (!Slab(origin.x, direction.x, b.min.x - size.x / 2, b.max.x + size.x / 2, ref enter, ref exit)) continue;
				if (!Slab(origin.y, direction.y, b.min.y - size.y / 2, b.max.y + size.y / 2, ref enter, ref exit)) continue;
				if (enter >= nearest) continue;
				nearest = enter;
				Vector2 at = origin + direction * enter + new Vector2(direction.x * size.x / 2, direction.y * size.y / 2);
				hit = new RaycastHit2D { collider = c, point = new Vector2(Mathf.Clamp(at.x, b.min.x, b.max.x), Mathf.Clamp(at.y, b.min.y, b.max.y)) };
			}
			return hit;
		}

		static bool Slab(float from, float dir, float min, float max, ref float enter, ref float exit)
		{
			if (dir == 0) return from >= min && from <= max;
			float t1 = (min - from) / dir, t2 = (max - from) / dir;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}

		/// <summary>Every collider within radius of the origin; the stand-in casts no further.</summary>
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders().Where(c => InMask(c, layerMask)))
			{
				Bounds b = c.bounds;
				var closest = new Vector2(Mathf.Clamp(origin.x, b.min.x, b.max.x), Mathf.Clamp(origin.y, b.min.y, b.max.y));
				if (Vector3.Distance(closest, origin) <= radius) hits.Add(new RaycastHit2D { collider = c, point = closest });
			}
			return hits.ToArray();
		}
	}

	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector2 textureCoord;
	}

	public static class Physics
	{
		/// <summary>No 3D bodies take part in the stand-in's world: nothing is hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default;
			return false;
		}
	}
}
