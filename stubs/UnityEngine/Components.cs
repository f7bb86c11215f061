// A stand-in for the Unity engine, not Unity itself (see Object.cs): its components, assets
// and coroutine yields.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// The active camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Orthographic: the screen's centre is the camera's position and half the screen's height
		/// is orthographicSize world units.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>
	/// A box of size centred on its transform's position.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 p, Vector2 half)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) < size.x / 2 + half.x && Math.Abs(p.y - c.y) < size.y / 2 + half.y;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// With a zero direction: the front-most active collider containing the point, triggers
		/// too.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D c in Player.Active<BoxCollider2D>())
				if (c.Contains(origin, Vector2.zero) && (hit.collider == null || c.transform.position.z < hit.collider.transform.position.z))
					hit.collider = c;
			return hit;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		internal Vector3[] points;

		/// <summary>
		/// The clip passes the points, evenly spaced in time, over its length.
		/// </summary>
		public AnimationClip(string name, float length, params Vector3[] points)
		{
			this.name = name;
			this.length = length;
			this.points = points;
		}
	}

	/// <summary>
	/// Plays its clip from the start whenever its object becomes active, moving localPosition
	/// along the clip's points in scaled time, and stops at the end.
	/// </summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		bool playing;
		float time;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			time = 0;
			Sample();
		}

		public void Stop()
		{
			playing = false;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationClip c;
			return clips.TryGetValue(name, out c) ? c : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.clips = new Dictionary<string, AnimationClip>(clips);
			a.playing = false;
			return a;
		}

		internal override void Enabled()
		{
			Play();
		}

		internal void Advance()
		{
			if (!playing || clip == null)
				return;
			time += Time.deltaTime;
			Sample();
			if (time >= clip.length)
				playing = false;
		}

		void Sample()
		{
			Vector3[] p = clip.points;
			if (p.Length == 0)
				return;
			float f = Math.Min(time / clip.length, 1f) * (p.Length - 1);
			int i = Math.Min((int)f, p.Length - 2);
			transform.localPosition = i < 0 ? p[0] : p[i] + (p[i + 1] - p[i]) * (f - i);
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1, 1);
		public bool enabled = true;
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		internal TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class AudioSource : Behaviour
	{
		public float time;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// WaitForSeconds waits in scaled time; anything else yielded waits one frame. It stops when
	/// its object is inactive or destroyed.
	/// </summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float until = -1;
		internal bool done;

		internal void Step()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				done = true;
				Player.Print(owner, "coroutine", e);
			}
			if (done)
				return;
			WaitForSeconds w = routine.Current as WaitForSeconds;
			until = w == null ? -1 : Time.time + w.seconds;
			frame = Player.frame;
		}
	}
}
