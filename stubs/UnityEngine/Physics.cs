// Stand-in for the Unity engine's API: colliders, the character controller and plain trigger
// checks (boxes; the floor is the plane y = 0).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// The collider's box in its object's space.
		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.zero; }

		// The world-space box that holds the local box turned, scaled and moved with the object.
		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c, s;
			LocalBox(out c, out s);
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			Transform t = transform;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = t.TransformPoint(c + new Vector3((i & 1) == 0 ? -s.x : s.x, (i & 2) == 0 ? -s.y : s.y, (i & 4) == 0 ? -s.z : s.z) * 0.5f);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		internal bool Live { get { return !destroyed && enabled && go.Findable; } }

		internal override void CopyFrom(Component source)
		{
			Collider s = (Collider)source;
			enabled = s.enabled; isTrigger = s.isTrigger;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			BoxCollider b = (BoxCollider)source;
			center = b.center; size = b.size;
		}
	}

	// Its box: 2*radius wide and deep, height tall (at least 2*radius), around center.
	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public bool isGrounded { get; private set; }

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);
		}

		// Moves by motion, standing on the floor (y = 0) when it would go below; then checks triggers.
		public void Move(Vector3 motion)
		{
			Transform t = transform;
			t.position = t.position + motion;
			Vector3 min, max;
			WorldBounds(out min, out max);
			if (min.y < 0) t.position = t.position + new Vector3(0, -min.y, 0);
			isGrounded = min.y <= 1e-4f && motion.y <= 0;
			Physics.Check(this);
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			CharacterController c = (CharacterController)source;
			center = c.center; radius = c.radius; height = c.height;
		}
	}

	internal static class Physics
	{
		// The triggers each controller is inside.
		static Dictionary<CharacterController, HashSet<Collider>> inside = new Dictionary<CharacterController, HashSet<Collider>>();

		internal static void Reset() { inside = new Dictionary<CharacterController, HashSet<Collider>>(); }

		internal static void CheckAll()
		{
			foreach (Collider c in Host.colliders.ToArray())
				if (c is CharacterController) Check((CharacterController)c);
		}

		// New overlaps send OnTriggerEnter, ended ones OnTriggerExit, to both objects. A trigger or
		// controller that was switched off or destroyed just drops out, with no message (as in Unity).
		internal static void Check(CharacterController cc)
		{
			HashSet<Collider> set;
			if (!inside.TryGetValue(cc, out set)) inside[cc] = set = new HashSet<Collider>();
			if (!cc.Live) { set.Clear(); return; }
			Vector3 min, max;
			cc.WorldBounds(out min, out max);
			foreach (Collider t in new List<Collider>(set))
			{
				if (!t.Live || !t.isTrigger) { set.Remove(t); continue; }
				if (Overlap(min, max, t)) continue;
				set.Remove(t);
				Send(cc, t, "OnTriggerExit");
				if (!cc.Live) { set.Clear(); return; }
			}
			foreach (Collider t in Host.colliders.ToArray())
			{
				if (!t.isTrigger || t is CharacterController || t.go == cc.go || set.Contains(t) || !t.Live || !Overlap(min, max, t)) continue;
				set.Add(t);
				Send(cc, t, "OnTriggerEnter");
				if (!cc.Live) { set.Clear(); return; }
			}
		}

		static bool Overlap(Vector3 min, Vector3 max, Collider t)
		{
			Vector3 tmin, tmax;
			t.WorldBounds(out tmin, out tmax);
			return min.x < tmax.x && tmin.x < max.x && min.y < tmax.y && tmin.y < max.y && min.z < tmax.z && tmin.z < max.z;
		}

		static void Send(CharacterController cc, Collider trigger, string message)
		{
			Messages.Send(cc.go, message, trigger, false);
			if (trigger.go.Findable && !trigger.destroyed) Messages.Send(trigger.go, message, cc, false);
		}
	}
}
