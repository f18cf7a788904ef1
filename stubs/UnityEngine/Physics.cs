// Stand-in for the Unity engine's API: colliders, the character controller and plain trigger
// checks (boxes; the controller stands on the tops of solid, non-trigger boxes).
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

		// Moves by motion, standing on the top of a solid box under it that it would go below (one
		// it stood on or above before the move, or could step up onto); then checks triggers.
		public void Move(Vector3 motion)
		{
			Transform t = transform;
			Vector3 min, max;
			WorldBounds(out min, out max);
			float before = min.y;
			t.position = t.position + motion;
			WorldBounds(out min, out max);
			float floor = float.MinValue;
			foreach (Collider c in Host.colliders)
			{
				if (c.isTrigger || c is CharacterController || !c.Live) continue;
				Vector3 cmin, cmax;
				c.WorldBounds(out cmin, out cmax);
				if (min.x < cmax.x && cmin.x < max.x && min.z < cmax.z && cmin.z < max.z && cmax.y <= before + StepOffset && cmax.y > floor) floor = cmax.y;
			}
			isGrounded = motion.y <= 0 && min.y <= floor + 1e-4f;
			if (min.y < floor) t.position = t.position + new Vector3(0, floor - min.y, 0);
			Physics.Check(this);
		}

		const float StepOffset = 0.3f;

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
				if (c is CharacterController) Check((CharacterController)c, true);
		}

		// The controller's skin: an overlap, once begun, lasts while the boxes are this close.
		const float Skin = 0.08f;

		// New overlaps send OnTriggerEnter, ended ones OnTriggerExit, to both objects. An overlap
		// ends at the frame's check only, as the engine's physics step sees it, and only once the
		// boxes are apart by more than the skin, so a trigger that keeps at the controller's edge
		// enters once. A trigger or controller that was switched off or destroyed just drops out,
		// with no message (as in Unity).
		internal static void Check(CharacterController cc, bool frame = false)
		{
			HashSet<Collider> set;
			if (!inside.TryGetValue(cc, out set)) inside[cc] = set = new HashSet<Collider>();
			if (!cc.Live) { set.Clear(); return; }
			Vector3 min, max;
			cc.WorldBounds(out min, out max);
			foreach (Collider t in new List<Collider>(set))
			{
				if (!t.Live || !t.isTrigger) { set.Remove(t); continue; }
				if (!frame || Overlap(min - Vector3.one * Skin, max + Vector3.one * Skin, t)) continue;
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
