// Plain stand-in for the Unity engine's built-in components, assets, 2D triggers and UI holders; not the engine.
// Nothing is drawn or heard: each holder keeps what it is told, so the host can read it back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class Texture2D : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
		public Material(Material source) : this(source.name) { color = source.color; foreach (var p in source.offsets) offsets[p.Key] = p.Value; }
		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}

	public class Renderer : Component
	{
		Material shared;
		bool own;
		[NonSerialized] internal bool visible;
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";

		public Material sharedMaterial { get { return shared ?? (shared = new Material(name)); } }
		public Material material
		{
			get
			{
				if (!own) { shared = new Material(sharedMaterial); own = true; }
				return shared;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class CanvasRenderer : Component
	{
		Color color = Color.white;
		public void SetAlpha(float alpha) { color.a = alpha; }
		public void SetColor(Color value) { color = value; }
	}

	public class Animation : Behaviour { }

	/// <summary>Keeps the clip it plays, so the host can tell what is heard.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing ends playback here, so isPlaying stays true until Pause or Stop, while in Unity
		/// it turns false once a non-looping clip finishes.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Empty in this stub: the clip is neither played nor recorded, unlike Unity, which plays
		/// it once alongside the current clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	/// <summary>An orthographic camera: the view is orthographicSize high each way from its position.</summary>
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();
		public float orthographicSize = 5f;
		float fixedAspect = -1f;

		public Camera() { all.Add(this); }

		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c.destroyed);
				return all.Find(c => c.live && c.gameObject.tag == "MainCamera");
			}
		}

		/// <summary>
		/// Without a set value the aspect is 720 / 1280 = 0.5625 from the fixed screen size,
		/// whereas Unity takes it from the camera's pixel rectangle.
		/// </summary>
		public float aspect { get { return fixedAspect > 0 ? fixedAspect : (float)Screen.width / Screen.height; } set { fixedAspect = value; } }

		/// <summary>
		/// Only the orthographic case is worked and the camera's rotation is ignored, unlike Unity;
		/// screen point (360, 640) maps to the camera's own x and y.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward); }

		internal bool InView(Vector3 p)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= orthographicSize * aspect && Math.Abs(p.y - c.y) <= orthographicSize;
		}

		/// <summary>Sends OnBecameInvisible when a script's renderer leaves the main camera's view.</summary>
		internal static void CheckVisibility(Behaviour b)
		{
			if (!b.live || !Engine.Has(b, "OnBecameInvisible")) return;
			Renderer r = b.GetComponent<Renderer>();
			Camera cam = main;
			if (r == null || cam == null) return;
			bool now = r.enabled && cam.InView(b.transform.position);
			if (r.visible && !now) Engine.Send(b, "OnBecameInvisible");
			r.visible = now;
		}
	}

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> all = new List<Collider2D>();
		internal float hx, hy, cx, cy;

		public Collider2D() { all.Add(this); }
		internal bool circle;

		internal virtual void Measure()
		{
			Vector3 p = transform.position;
			cx = p.x;
			cy = p.y;
		}

		internal bool Overlaps(Collider2D o)
		{
			if (Math.Abs(cx - o.cx) >= hx + o.hx || Math.Abs(cy - o.cy) >= hy + o.hy) return false;
			if (circle && o.circle) return Sq(cx - o.cx) + Sq(cy - o.cy) < Sq(hx + o.hx);
			if (!circle && !o.circle) return true;
			Collider2D c = circle ? this : o, box = circle ? o : this;
			float nx = Mathf.Clamp(c.cx, box.cx - box.hx, box.cx + box.hx), ny = Mathf.Clamp(c.cy, box.cy - box.hy, box.cy + box.hy);
			return Sq(c.cx - nx) + Sq(c.cy - ny) < Sq(c.hx);
		}

		internal bool Contains(float x, float y)
		{
			if (circle) return Sq(x - cx) + Sq(y - cy) <= Sq(hx);
			return Math.Abs(x - cx) <= hx && Math.Abs(y - cy) <= hy;
		}

		static float Sq(float f) { return f * f; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override void Measure()
		{
			base.Measure();
			Vector3 s = transform.worldScale;
			hx = Math.Abs(size.x * s.x) / 2;
			hy = Math.Abs(size.y * s.y) / 2;
			circle = false;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override void Measure()
		{
			base.Measure();
			Vector3 s = transform.worldScale;
			hx = hy = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			circle = true;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	/// <summary>Every collider is a trigger here: overlaps raise Enter, Stay and Exit on both objects.</summary>
	public static class Physics2D
	{
		static readonly Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();

		static List<Collider2D> Colliders()
		{
			Collider2D.all.RemoveAll(c => c.destroyed);
			var list = new List<Collider2D>();
			foreach (Collider2D c in Collider2D.all)
				if (c.enabled && c.gameObject.activeInHierarchy && !c.transform.root.gameObject.prefab) { c.Measure(); list.Add(c); }
			return list;
		}

		/// <summary>
		/// Any two overlapping colliders trade trigger messages here, with rotation ignored,
		/// whereas Unity needs a collider marked as a trigger and a Rigidbody2D.
		/// </summary>
		internal static void Step()
		{
			List<Collider2D> list = Colliders();
			list.Sort((a, b) => (a.cx - a.hx).CompareTo(b.cx - b.hx));
			var now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < list.Count; i++)
				for (int j = i + 1; j < list.Count && list[j].cx - list[j].hx < list[i].cx + list[i].hx; j++)
					if (list[i].Overlaps(list[j]))
						now.Add(list[i].id < list[j].id ? (list[i], list[j]) : (list[j], list[i]));
			var seen = new HashSet<(Collider2D, Collider2D)>(now);
			foreach (var pair in new List<(Collider2D, Collider2D)>(touching.Keys))
				if (!seen.Contains(pair))
				{
					touching.Remove(pair);
					Send(pair.Item1, "OnTriggerExit2D", pair.Item2);
					Send(pair.Item2, "OnTriggerExit2D", pair.Item1);
				}
			foreach (var pair in now)
			{
				string message = touching.ContainsKey(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				touching[pair] = true;
				Send(pair.Item1, message, pair.Item2);
				Send(pair.Item2, message, pair.Item1);
			}
		}

		static void Send(Collider2D self, string message, Collider2D other)
		{
			if (self.destroyed || other.destroyed) return;
			if (message != "OnTriggerExit2D" && !(self.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)) return;
			Engine.SendToObject(self.gameObject, message, other);
		}

		/// <summary>
		/// layerMask is ignored here, unlike Unity, which skips colliders outside the mask.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			Vector2 d = len > 0 ? direction * (1 / len) : Vector2.zero;
			foreach (Collider2D c in Colliders())
			{
				float t = Entry(c, origin, d, distance);
				if (t < best) { best = t; hit.collider = c; hit.point = origin + d * t; }
			}
			return hit;
		}

		static float Entry(Collider2D c, Vector2 o, Vector2 d, float distance)
		{
			if (c.Contains(o.x, o.y)) return 0;
			for (float t = 0; t <= distance && (d.x != 0 || d.y != 0); t += Math.Max(1f, Math.Min(c.hx, c.hy)))
				if (c.Contains(o.x + d.x * t, o.y + d.y * t)) return t;
			return float.MaxValue;
		}
	}

	public enum TextAnchor { UpperLeft }
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic { public string text = ""; }
}
