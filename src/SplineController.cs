using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Flies its object (the main camera) through the children of splineRoot, taken in name order,
/// on a Catmull-Rom curve over duration seconds. smoothfollow keeps the camera looking at the
/// runner meanwhile; once it takes the camera over (setlook, from TriggerFollow) the flight ends.
/// </summary>
public class SplineController : MonoBehaviour {

	public GameObject splineRoot;
	public float duration = 3f;
	/// <summary>
	/// NODE: turn as the nodes are turned; TANGENT: face the way of travel
	/// </summary>
	public eOrientationMode orientationMode = eOrientationMode.TANGENT;
	/// <summary>
	/// ONCE: stop at the last node; LOOP: start again from the first
	/// </summary>
	public eWrapMode wrapMode = eWrapMode.ONCE;
	/// <summary>
	/// AUTO: from the first node to the last; AUTOCLOSED: through all and back to the first;
	/// EXPLICIT: the first and last nodes only shape the curve, which runs from the second to the one before last
	/// </summary>
	public eEndPointsMode endPointsMode = eEndPointsMode.AUTO;

	private Transform tr;
	private smoothfollow follow;
	private Vector3[] points;
	private Transform[] pointNodes;
	private float curTime;
	private bool isPlaying = false;

	void Awake() {
		tr = transform;
		follow = GetComponent<smoothfollow>();
	}

	public void Play() {
		isPlaying = false;
		if (splineRoot == null) {
			return;
		}
		Transform root = splineRoot.transform;
		Transform[] nodes = new Transform[root.childCount];
		for (int i = 0; i < nodes.Length; i++) {
			nodes[i] = root.GetChild(i);
		}
		Array.Sort(nodes, new GameObjectNameComparer());

		List<Vector3> p = new List<Vector3>();
		List<Transform> n = new List<Transform>();
		int last = nodes.Length - 1;
		if (endPointsMode == eEndPointsMode.EXPLICIT) {
			for (int i = 0; i <= last; i++) {
				p.Add(nodes[i].position); n.Add(nodes[i]);
			}
		} else if (nodes.Length >= 2) {
			bool closed = endPointsMode == eEndPointsMode.AUTOCLOSED;
			// the control point before the first node: the last node when closed, else the first mirrored
			p.Add(closed ? nodes[last].position : 2f * nodes[0].position - nodes[1].position);
			n.Add(closed ? nodes[last] : nodes[0]);
			for (int i = 0; i <= last; i++) {
				p.Add(nodes[i].position); n.Add(nodes[i]);
			}
			if (closed) {
				p.Add(nodes[0].position); n.Add(nodes[0]);
				p.Add(nodes[1].position); n.Add(nodes[1]);
			} else {
				p.Add(2f * nodes[last].position - nodes[last - 1].position); n.Add(nodes[last]);
			}
		}
		if (p.Count < 4) {
			return;
		}
		points = p.ToArray();
		pointNodes = n.ToArray();
		curTime = 0f;
		isPlaying = true;
	}

	void Update() {
		if (!isPlaying) {
			return;
		}
		if (follow != null && follow.iflook) {
			isPlaying = false;
			return;
		}
		curTime += Time.deltaTime;
		if (curTime >= duration) {
			if (wrapMode == eWrapMode.LOOP && duration > 0f) {
				curTime %= duration;
			} else {
				curTime = duration;
				isPlaying = false;
			}
		}
		Move(duration > 0f ? curTime / duration : 1f);
	}

	/// <summary>
	/// Puts the object at t (0..1) of the way along the curve, each segment taking an equal share
	/// </summary>
	void Move(float t) {
		int segments = points.Length - 3;
		float s = t * segments;
		int i = Math.Min((int)s, segments - 1);
		float u = s - i;
		Vector3 p0 = points[i], p1 = points[i + 1], p2 = points[i + 2], p3 = points[i + 3];

		Vector3 a = 2f * p0 - 5f * p1 + 4f * p2 - p3;
		Vector3 b = 3f * p1 - p0 - 3f * p2 + p3;
		tr.position = 0.5f * (2f * p1 + (p2 - p0) * u + a * (u * u) + b * (u * u * u));

		if (orientationMode == eOrientationMode.NODE) {
			Vector3 from = pointNodes[i + 1].eulerAngles;
			Vector3 to = pointNodes[i + 2].eulerAngles;
			tr.rotation = Quaternion.Euler(Mathf.LerpAngle(from.x, to.x, u), Mathf.LerpAngle(from.y, to.y, u), Mathf.LerpAngle(from.z, to.z, u));
		} else {
			Vector3 d = 0.5f * ((p2 - p0) + a * (2f * u) + b * (3f * u * u));
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			if (flat > 0.0001f || Math.Abs(d.y) > 0.0001f) {
				float yaw = (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI);
				float pitch = (float)(-Math.Atan2(d.y, flat) * 180.0 / Math.PI);
				tr.rotation = Quaternion.Euler(pitch, yaw, 0f);
			}
		}
	}
}
