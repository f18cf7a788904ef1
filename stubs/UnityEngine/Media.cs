// Stand-in for the Unity engine's API: Animation (named clip states played over game time),
// AudioSource (a clip's length played over real time), Renderer/Material and Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	// No importer here: the scene builder gives a clip its name and length.
	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { objName = name; this.length = length; }
	}

	public sealed class AnimationState
	{
		internal AnimationClip clipRef;
		internal bool playing;
		public string name { get; internal set; }
		public float speed { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
		internal float time;
		public float length { get { return clipRef.length; } }
		internal AnimationState Copy() { return new AnimationState { clipRef = clipRef, playing = playing, name = name, speed = speed, wrapMode = wrapMode, time = time }; }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;

		// The default clip (added as a state when it is not one yet).
		public AnimationClip clip
		{
			get { return defaultClip; }
			set { defaultClip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) { s = new AnimationState { name = newName }; states.Add(s); }
			s.clipRef = clip;
			if (defaultClip == null) defaultClip = clip;
		}
		// Host-side helper: a clip with this name and length.
		public void AddClip(string name, float length) { AddClip(new AnimationClip(name, length), name); }

		public AnimationState this[string name]
		{
			get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
		}

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states)
				if (o != s) { o.playing = false; o.time = 0; }
			if (!s.playing) s.time = s.speed < 0 ? s.length : 0;
			s.playing = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.playing) return true; return false; } }

		// Game time; a Once (or Default) state stops when it reaches its end.
		internal override void Tick()
		{
			if (!enabled) return;
			foreach (AnimationState s in states)
			{
				if (!s.playing) continue;
				s.time += Time.deltaTime * s.speed;
				// Default is treated like Once here. In Unity, Default means the state takes the
				// wrap mode set on its clip.
				bool once = s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default;
				if (once && (s.time >= s.length || s.time < 0)) { s.playing = false; s.time = 0; }
			}
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			Animation a = (Animation)source;
			states = a.states.ConvertAll(s => s.Copy());
			defaultClip = a.defaultClip;
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { objName = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float position;
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get { return playing; } }

		public void Play() { if (clip == null) return; playing = true; position = 0; }
		public void Stop() { playing = false; position = 0; }

		// Sound plays in real time, whatever Time.timeScale is, faster with a higher pitch.
		internal override void Tick()
		{
			if (!playing) return;
			position += Math.Abs(pitch) / 60f;
			if (position < clip.length) return;
			if (loop) position = clip.length > 0 ? position % clip.length : 0;
			else Stop();
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			AudioSource a = (AudioSource)source;
			clip = a.clip; pitch = a.pitch; loop = a.loop; playing = a.playing; position = a.position;
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		Material mat;
		/// <summary>
		/// In Unity, reading material gives this renderer its own copy of the shared material. Here
		/// the getter hands back one shared object, so a clone that CopyFrom filled shares it with
		/// its original.
		/// </summary>
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		internal override void CopyFrom(Component source)
		{
			mat = ((Renderer)source).mat;
		}
	}

	public class Camera : Behaviour
	{
		// The active camera on an object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects)
					if (g.Findable && g.CompareTag("MainCamera"))
					{
						Camera c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
	}
}
