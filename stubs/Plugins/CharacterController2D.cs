// Stand-in for Prime31's CharacterController2D, not Prime31's code: a small replacement written
// from its callers. move() moves its object's box by the step, x then y, and stops it at the
// boxes of platformMask (triggers pass through).
using System;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		public event Action<RaycastHit2D> onControllerCollidedEvent;
		public event Action<Collider2D> onTriggerEnterEvent;
		public event Action<Collider2D> onTriggerExitEvent;

		public LayerMask platformMask = 0;
		/// <summary>True after a downward step was stopped.</summary>
		public bool isGrounded;
		/// <summary>The step made, over Time.deltaTime.</summary>
		public Vector3 velocity;

		public void move(Vector3 deltaMovement)
		{
			isGrounded = false;
			float dx = Block(deltaMovement.x, true), dy = Block(deltaMovement.y, false);
			if (deltaMovement.y < 0 && dy > deltaMovement.y)
				isGrounded = true;
			if (Time.deltaTime > 0)
				velocity = new Vector3(dx, dy) / Time.deltaTime;
		}

		/// <summary>Moves along one axis as far as the nearest blocking box lets it.</summary>
		float Block(float step, bool alongX)
		{
			BoxCollider2D own = GetComponent<BoxCollider2D>();
			if (step == 0 || own == null)
				return 0;
			own.Bounds(out float ax0, out float ay0, out float ax1, out float ay1);
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D box in Physics2D.Boxes())
			{
				if (box.isTrigger || (platformMask & (1 << box.gameObject.layer)) == 0 || Physics2D.OneBody(gameObject, box.gameObject))
					continue;
				box.Bounds(out float bx0, out float by0, out float bx1, out float by1);
				bool across = alongX ? ay0 < by1 - Physics2D.Skin && by0 < ay1 - Physics2D.Skin : ax0 < bx1 - Physics2D.Skin && bx0 < ax1 - Physics2D.Skin;
				float near = alongX ? (step > 0 ? bx0 - ax1 : bx1 - ax0) : (step > 0 ? by0 - ay1 : by1 - ay0);
				if (across && near * Math.Sign(step) >= -Physics2D.Skin && Math.Abs(near) < Math.Abs(step))
				{
					step = near;
					hit = new RaycastHit2D { collider = box, normal = alongX ? new Vector2(-Math.Sign(near), 0) : new Vector2(0, -Math.Sign(near)) };
				}
			}
			transform.position = transform.position + (alongX ? new Vector3(step, 0) : new Vector3(0, step));
			if (hit && onControllerCollidedEvent != null)
				onControllerCollidedEvent(hit);
			return step;
		}

		void OnTriggerEnter2D(Collider2D col)
		{
			if (onTriggerEnterEvent != null)
				onTriggerEnterEvent(col);
		}

		void OnTriggerExit2D(Collider2D col)
		{
			if (onTriggerExitEvent != null)
				onTriggerExitEvent(col);
		}
	}
}
