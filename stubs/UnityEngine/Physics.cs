// Stand-in for the Unity engine's 2D physics (UnityEngine), not the engine itself: axis-aligned
// boxes only, line casts against them and trigger messages. Bodies keep what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		/// <summary>The box in the world, placed by its object's position and scale.</summary>
		internal void Bounds(out float x0, out float y0, out float x1, out float y1)
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			float hw = Math.Abs(size.x * s.x) / 2, hh = Math.Abs(size.y * s.y) / 2;
			x0 = cx - hw;
			x1 = cx + hw;
			y0 = cy - hh;
			y1 = cy + hh;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1;
		public Vector2 velocity;
		/// <summary>Nothing is simulated here.</summary>
		public void AddForce(Vector2 force) { }
		public void AddTorque(float torque) { }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 normal;
		public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		internal const float Skin = 1e-4f, ContactOffset = 0.01f;
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>The nearest box on the mask's layers that the segment touches; a start inside counts.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestAt = float.MaxValue;
			foreach (BoxCollider2D box in Boxes())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				box.Bounds(out float x0, out float y0, out float x1, out float y1);
				float enter = 0, leave = 1;
				Vector2 normal = new Vector2();
				if (Clip(start.x, end.x - start.x, x0, x1, ref enter, ref leave, ref normal.x, ref normal.y)
					&& Clip(start.y, end.y - start.y, y0, y1, ref enter, ref leave, ref normal.y, ref normal.x)
					&& enter < bestAt)
				{
					bestAt = enter;
					best = new RaycastHit2D { collider = box, normal = normal };
				}
			}
			return best;
		}

		/// <summary>Narrows [enter, leave] to where the segment lies between min and max on one axis.</summary>
		static bool Clip(float start, float delta, float min, float max, ref float enter, ref float leave, ref float normal, ref float otherNormal)
		{
			if (delta == 0)
				return start >= min && start <= max;
			float a = (min - start) / delta, b = (max - start) / delta;
			if (a > b)
				(a, b) = (b, a);
			if (a > enter)
			{
				enter = a;
				normal = -Math.Sign(delta);
				otherNormal = 0;
			}
			leave = Math.Min(leave, b);
			return enter <= leave;
		}

		/// <summary>Enabled boxes of active objects in the scene.</summary>
		internal static BoxCollider2D[] Boxes()
		{
			return Array.FindAll(Object.FindObjectsOfType<BoxCollider2D>(), box => box.enabled);
		}

		/// <summary>Boxes that touch or nearly touch count, as they do for Unity's triggers.</summary>
		internal static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			a.Bounds(out float ax0, out float ay0, out float ax1, out float ay1);
			b.Bounds(out float bx0, out float by0, out float bx1, out float by1);
			return ax0 <= bx1 + ContactOffset && bx0 <= ax1 + ContactOffset && ay0 <= by1 + ContactOffset && by0 <= ay1 + ContactOffset;
		}

		/// <summary>True when one object is the other or holds it: such boxes belong to one body.</summary>
		internal static bool OneBody(GameObject a, GameObject b)
		{
			for (Transform t = a.transform; (object)t != null; t = t.p)
				if (t.go == b)
					return true;
			for (Transform t = b.transform; (object)t != null; t = t.p)
				if (t.go == a)
					return true;
			return false;
		}

		/// <summary>OnTriggerEnter2D and OnTriggerExit2D to the scripts of both objects.</summary>
		internal static void SendTriggers()
		{
			BoxCollider2D[] boxes = Boxes();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && !OneBody(boxes[i].go, boxes[j].go) && Overlap(boxes[i], boxes[j]))
						now.Add(boxes[i].id < boxes[j].id ? (boxes[i], boxes[j]) : (boxes[j], boxes[i]));
			foreach ((BoxCollider2D, BoxCollider2D) pair in now)
				if (!touching.Contains(pair))
					Tell(pair, "OnTriggerEnter2D");
			foreach ((BoxCollider2D, BoxCollider2D) pair in touching)
				if (!now.Contains(pair))
					Tell(pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Tell((BoxCollider2D a, BoxCollider2D b) pair, string message)
		{
			foreach (Component c in pair.a.go.components.ToArray())
				if (c is MonoBehaviour && !pair.a.go.destroyed)
					Engine.Send(c, message, pair.b);
			foreach (Component c in pair.b.go.components.ToArray())
				if (c is MonoBehaviour && !pair.b.go.destroyed)
					Engine.Send(c, message, pair.a);
		}
	}
}
