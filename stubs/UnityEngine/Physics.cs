// Stand-in for the Unity engine: 2D bodies that move by the force they are given (no gravity, no
// contacts) and box colliders that a point query can hit.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		internal Vector2 force;

		public float mass { get; set; } = 1;
		public Vector2 velocity { get; set; }

		// Applied over the next frame's step, as Unity applies it over one physics step.
		public void AddForce(Vector2 force)
		{
			this.force += force;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		// The hit's collider is the box that holds the origin; the direction does not matter here.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			BoxCollider2D box = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(b =>
			{
				Vector3 centre = b.transform.position, scale = b.transform.localScale;
				return Math.Abs(origin.x - centre.x) <= b.size.x * scale.x / 2 && Math.Abs(origin.y - centre.y) <= b.size.y * scale.y / 2;
			});
			return new RaycastHit2D { collider = box };
		}
	}
}
